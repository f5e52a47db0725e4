/*
 * Order direction with Buy at zero, so a default Direct is Buy; other names alias the three
 * values.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum Direct
    {
        Buy,
        Sell,
        UnknownDirect,
        BUY = Buy, DIRECT_BUY = Buy, DirectLong = Buy, Long = Buy, _Buy = Buy,
        SALE = Sell, SELL = Sell, DirectShort = Sell, Short = Sell,
        DirectUnknown = UnknownDirect
    }
}
