#if NATIVE_BRIDGE
using TradePeak.FutureBiz;
#endif

namespace CppBllWrapper
{
    using System.ComponentModel;

    /// <summary>
    /// Parameters for one position adjustment: which account, which contract, which side and how
    /// many lots.
    /// </summary>
    public class AdjustParam
    {
        [Description("交易账号ID")]
        public TradeAccountID tradeAccId { get; set; }

        [Description("合约")]
        public CodeID codeId { get; set; }
        
        [Description("持仓类型")]
        public FutureBiz.Direct direct { get; set; }

        /// <summary>
        /// Position size in lots for the given side.
        /// </summary>
        [Description("持仓数量")]
        public int postionSize { get; set; }
    };

#if NATIVE_BRIDGE
    class CAdjustPositionWrapper : IAdjustPositionClr
	{
		unsafe IAdjustPosition* m_pAdjustPosition;

		/// <summary>
		/// Only stores the native pointer; the object must stay alive for as long as this wrapper
		/// uses it.
		/// </summary>
		public unsafe CAdjustPositionWrapper(IAdjustPosition* pAdjustPosition)
		{
			m_pAdjustPosition = pAdjustPosition;
		}
	}
#endif
}
