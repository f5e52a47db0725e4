/*
 * Choices for an order's unfilled part, with Unknown at value three.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum ModeOrderTradeRule
    {
        AllFilledWithAssistant,
        PartUnfilledCancel,
        PartUnfilledReOrderMarketPrice,
        Unknown
    }
}
