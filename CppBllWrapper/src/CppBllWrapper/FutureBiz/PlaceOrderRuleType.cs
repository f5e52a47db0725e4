/*
 * Order placement rules with seven base values, UserDefVolume at zero through Unknown at six.
 * Every later member is an alias, so names such as FAK, FOK, GTC and GTD share values with these
 * rules rather than being separate codes.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum PlaceOrderRuleType
    {
        UserDefVolume,
        FixedCapitalRatio,
        FixedAmount,
        FixedOriginal,
        MarketValue,
        Lever,
        Unknown,
        /// <summary>
        /// Because aliases share values, ToString or Enum.GetName on a value may return an alias
        /// such as EXT instead of UserDefVolume.
        /// </summary>
        PO_UserDefVolume = UserDefVolume, EXT = UserDefVolume, Assign = UserDefVolume, Fixed = UserDefVolume, PO_AUCTION = UserDefVolume,
        PO_FixedCapitalRatio = FixedCapitalRatio, GFD = FixedCapitalRatio, Margin = FixedCapitalRatio, ClearPoint = FixedCapitalRatio, PO_PERCENT = FixedCapitalRatio,
        PO_FixedAmount = FixedAmount, FAK = FixedAmount, Capital = FixedAmount,
        PO_FixedOriginal = FixedOriginal, FOK = FixedOriginal, Intercloser = FixedOriginal,
        PO_MarketValue = MarketValue, GTC = MarketValue, PrPrRateProportionEqual = MarketValue,
        PO_Lever = Lever, GTD = Lever, Proportion = Lever,
        PO_Unknown = Unknown
    }
}
