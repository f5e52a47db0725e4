namespace CppBllWrapper.FutureBiz
{
    /// <summary>
    /// Rule for deriving an order's volume.
    /// </summary>
    public enum PlaceOrderRuleType
    {
        UserDefVolume,
        FixedCapitalRatio,
        FixedAmount,
        FixedOriginal,
        MarketValue,
        Lever,
        Unknown
    }
}
