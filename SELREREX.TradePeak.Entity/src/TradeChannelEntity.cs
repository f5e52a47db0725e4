/*
 * Plain holder of one TradeChannel. The parameterless constructor chains with a new TradeChannel,
 * and unlike the other entities here it raises no change notification when the channel is
 * replaced.
 */
using CppBllWrapper;

namespace SELREREX.TradePeak.Entity
{
    public class TradeChannelEntity
    {
        #region 属性
        TradeChannel tradeChannel;
        public TradeChannel TradeChannel
        {
            get { return tradeChannel; }
            set { tradeChannel = value; }
        }
        #endregion
        #region 构造方法
        public TradeChannelEntity()
            : this(new TradeChannel())
        { }

        public TradeChannelEntity(TradeChannel tradeChannel)
        {
            this.tradeChannel = tradeChannel;
        }
        #endregion
    }
}
