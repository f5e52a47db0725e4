/*
 * Lists trading aims; HEDGE, UnknowAim, Postion and Argument1 are aliases sharing existing values.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum AimType
    {
        Hedging,
        Speculate,
        Arbitrage,
        MarketMaker,
        UnknownAimType,
        HEDGE = Hedging,
        UnknowAim = UnknownAimType,
        Postion = Speculate, Argument1 = Speculate
    }
}
