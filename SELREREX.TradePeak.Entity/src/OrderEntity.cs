/*
 * Bindable wrapper for a futures order and its trade user. It exposes the still-unfilled volume as
 * a derived value and can copy itself, keeping the same order but a cloned user.
 */
using System;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Entity
{
    public class OrderEntity : ObservableEntity, ICloneable
    {
        // 临时标签 只供AddIn操作时临时使用
        private bool isTag;

        public OrderEntity(CppBllWrapper.FutureBiz.Order order)
        {
            this.order = order;
        }

        private CppBllWrapper.FutureBiz.Order order;
        public CppBllWrapper.FutureBiz.Order Order
        {
            get { return this.order; }
            set
            {
                this.order = value;
                this.RaisePropertyChanged("Order");
                // surplusVolume is computed from Order, so its notification is raised whenever the
                // order is replaced.
                this.RaisePropertyChanged("surplusVolume");
            }
        }

        private TradeUserEntity tradeUser;
        public TradeUserEntity TradeUser
        {
            get { return this.tradeUser; }
            set
            {
                this.tradeUser = value;
                this.RaisePropertyChanged("TradeUser");
            }
        }

        /// <summary>
        /// Ordered volume minus filled volume: 10 ordered with 3 filled gives 7. Order must be
        /// non-null.
        /// </summary>
        public double surplusVolume
        {
            get { return this.Order.orderVolume - this.Order.filledVolume; }
        }

        public bool IsTag
        {
            get { return this.isTag; }
            set
            {
                this.isTag = value;
                this.RaisePropertyChanged("IsTag");
            }
        }

        #region ICloneable 成员

        /// <summary>
        /// TradeUser must be set first, because its Clone is called without a null check.
        /// </summary>
        public object Clone()
        {
            OrderEntity newEntity = new OrderEntity(this.order);
            newEntity.TradeUser = (TradeUserEntity)this.tradeUser.Clone();
            newEntity.IsTag = this.IsTag;

            return newEntity;
        }

        #endregion
    }
}
