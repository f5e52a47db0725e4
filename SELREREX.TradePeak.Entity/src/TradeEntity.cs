/*
 * Wraps one trade record with the trade user it belongs to and a checked flag for display. Each
 * setter calls RaisePropertyChanged with its property name.
 */
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Entity
{
    /// <summary>
    /// 成交信息entity
    /// </summary>
    public class TradeEntity : ObservableEntity
    {
        #region 数据成员
        /// <summary>
        /// 成员成交信息
        /// </summary>
        Trade trade;
        /// <summary>
        /// 关联交易账号
        /// </summary>
        TradeUserEntity tradeUser;
        /// <summary>
        /// 是否选中
        /// </summary>
        bool isTag;
        #endregion
        #region 构造函数
        /// <summary>
        /// Only the trade is set here; TradeUser stays null and IsTag false until assigned.
        /// </summary>
        public TradeEntity(Trade trade)
        {
            this.trade = trade;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 成员成交信息
        /// </summary>
        public Trade Trade
        {
            get { return trade; }
            set { trade = value; RaisePropertyChanged("Trade"); }
        }
        /// <summary>
        /// 关联交易账号
        /// </summary>
        public TradeUserEntity TradeUser
        {
            get { return tradeUser; }
            // The caller supplies this link, and nothing here checks that it belongs with the
            // wrapped trade.
            set { tradeUser = value; RaisePropertyChanged("TradeUser"); }
        }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsTag
        {
            get { return isTag; }
            set { isTag = value; RaisePropertyChanged("IsTag"); }
        }
        #endregion
    }
}
