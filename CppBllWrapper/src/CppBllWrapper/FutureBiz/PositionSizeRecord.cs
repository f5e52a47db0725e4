/*
 * Summarises a holding for one contract, trading account and aim type: the long and short sides,
 * last price, profit and leverage ratios. Identical decides whether two records describe the same
 * holding by comparing only those three keys. A newer record with changed prices or volumes
 * therefore still counts as identical to an older one.
 */
using System.Runtime.InteropServices;
namespace CppBllWrapper.FutureBiz
{
    public class PositionSizeRecord
    {
        public double lastPrice { get; set; }

        public double chgClosePercent { get; set; }

        public CodeID codeId { get; set; }

        public TradeAccountID tradeAcc { get; set; }

        public AimType aimType { get; set; }
        // 总多头持仓
        public PositionSizeValue Long { get; set; }
        // 总空头持仓
        public PositionSizeValue Short { get; set; }

        // 净杠杆比例：(多头市值-空头市值)/(账户资金+上期所持仓盈亏+组合平仓盈亏+持仓浮动盈亏）*100%
        public double netLever { get; set; }

        // 净杠杆绝对值比例：(多头市值+空头市值)/(账户资金+上期所持仓盈亏+组合平仓盈亏+持仓浮动盈亏）*100%
        public double netAbsLever { get; set; }

        // 总杠杆比例：(多头市值+空头市值)/(账户资金+上期所持仓盈亏+组合平仓盈亏+持仓浮动盈亏）*100%
        public double totalLever { get; set; }

        // 净多头 = 多头市值-空头市值
        public double netMarketValue { get; set; }

        // 持仓盈亏 = 多头持仓盈亏 + 空头持仓盈亏
        public double holdProfit { get; set; }

        // 总持仓 = 多头持仓数量+空头持仓数量
        public int totalPosition { get; set; }

        // 净持仓 = 多头持仓数量-空头持仓数量
        public int netPosition { get; set; }

        // 平均持仓价格 = 总多头市值 + 总空头市值 / (会员多头 + 会员空头) * 合约乘数
        public double avgPrice { get; set; }

        public double totalBalanceDiffer { get; set; }

        /// <summary>
        /// The bool result crosses to native code as a one-byte value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Identical(PositionSizeRecord ps)
        {
            if (ps == this)
            {
                return true;
            }
            else if (null == ps)
            {
                return false;
            }
            else
            {
                // codeId is dereferenced here, so this record's codeId must be non-null before
                // Identical is called.
                if (!codeId.Equals(ps.codeId))
                {
                    return false;
                }
                if (aimType != ps.aimType)
                {
                    return false;
                }
                // If both accounts are null, the records count as the same. If exactly one is
                // null, the match fails. Otherwise TradeAccountID.Equals decides.
                if (null == ps.tradeAcc || null == tradeAcc)
                {
                    if (null == ps.tradeAcc && null == tradeAcc)
                    {

                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (!tradeAcc.Equals(ps.tradeAcc))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
