/*
 * Price kinds with AnyPrice at zero, so a default value is AnyPrice and MarketPrice aliases it.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum OrderPriceType
    {
        AnyPrice,
        LimitPrice,
        BestPrice,
        UnknownOrderPriceType,
        Price = LimitPrice, LIMIT = LimitPrice,
        MarketPrice = AnyPrice,
        MARKET_BEST = BestPrice, BestPriceMarket = BestPrice
    }
}
