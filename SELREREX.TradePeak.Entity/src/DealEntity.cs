/*
 * Holds one trade record and a nullable up/down flag that SetIsUp derives by comparing the price
 * with the previous one.
 */
using System;
using CppBllWrapper;

namespace SELREREX.TradePeak.Entity
{
    public class DealEntity : ObservableEntity
    {
        private CppBllWrapper.DealList deal;
        public CppBllWrapper.DealList Deal
        {
            get { return this.deal; }
            set
            {
                this.deal = value;
                this.RaisePropertyChanged("Deal");
            }
        }

        private Nullable<bool> isUp;
        public Nullable<bool> IsUp
        {
            get { return this.isUp; }
            set 
            {
                this.isUp = value;
                this.RaisePropertyChanged("IsUp");
            }
        }

        public DealEntity()
        {
            this.deal = new CppBllWrapper.DealList();
        }

        public DealEntity(CppBllWrapper.DealList deal)
        {
            this.deal = deal;
        }

        /// <summary>
        /// When there is no previous price, IsUp keeps its current value. Otherwise a higher price
        /// sets true, a lower one sets false, and an equal price (or NaN) carries lastState
        /// forward. For example, with a last price of 10.0, a price of 10.5 gives true and a price
        /// of 10.0 gives lastState.
        /// </summary>
        public void SetIsUp(Nullable<double> lastPrice, double price, Nullable<bool> lastState)
        {
            if (lastPrice.HasValue)
            {
                if (price > lastPrice && lastPrice.HasValue)
                {
                    this.IsUp = true;
                }
                else if (price < lastPrice && lastPrice.HasValue)
                {
                    this.IsUp = false;
                }
                else
                {
                    this.IsUp = lastState;
                }
            }
        }
    }
}
