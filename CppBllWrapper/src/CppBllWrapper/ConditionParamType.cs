/*
 * Lists the roles a condition parameter can take: price sources, stop levels, time and risk
 * checks, indicator readings, offsets, slippage and ticks.
 */
namespace CppBllWrapper
{
    /// <summary>
    /// Meaning of one value in a condition's parameter list.
    /// </summary>
    public enum ConditionParamType
    {
        /// <summary>
        /// Unknown comes first, so its value is zero, which a field of this type holds until it is
        /// set.
        /// </summary>
        Unknown,
        LimitPrice,
        LastPrice,
        TodayHighPrice,
        TodayLowPrice,
        TodayAveragePrice,
        TodayOpenPrice,
        StopLose,
        StopProfit,
        CheckTime,
        CheckAccountRisk,
        RetraceDyEquity,
        Offset,
        Percent,
        Second,
        DeviationValue,
        DeviationPercent,
        ActiveGreatePriceLine,
        ActiveAllowPriceLine,
        CurrNeedTwoHandVol,
        UpKdIndicatorsJ,
        UpKdIndicatorsK,
        DownKdIndicatorsD,
        CurrMacdBarValueNum,
        PrevMacdBarValueNum,
        SecondValue,
        DateTimeConditionType,
        CommonIndicatorTurnDownBar,
        CommonIndicatorTurnUpBar,
        DownLimitPriceUpperOffset,
        DownLimitPriceLowerOffset,
        Price,
        Slippage,
        Tick,
        /// <summary>
        /// None is a second name for Unknown, so the two compare equal.
        /// </summary>
        None = Unknown
    }
}
