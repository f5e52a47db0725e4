namespace CppBllWrapper
{
    /// <summary>
    /// Kind of test a condition applies; the second group is what the strategy conditions use.
    /// </summary>
    public enum ConditionType
    {
        Unknown,
        GreaterOrEqual,
        LessOrEqual,
        Even,
        PointFalling,
        PointRising,
        PriceFalling,
        PriceRising,
        RetraceDySoon,
        CheckRiskByPrice,
        CheckRiskByProfit,
        ConditionParam,
        ConditionTime,
        PrevKLineCompareySOrXS,
        PrevKLineComparePrevPrevKLine,
        PrevKLineVolCompareThreshold,
        PrevKLineAndPreKLineKdIndicators,
        PrevKLineMacdBarValue,
        CurrPriceCompareySOrXS,
        CurrPriceCompareySOrXSAndSeconds,
        EntryDate,
        CommonIndicatorTurnDown,
        CommonIndicatorTurnUp,
        TriggerPrice,
        TriggerPriceBySlippage
    }
}
