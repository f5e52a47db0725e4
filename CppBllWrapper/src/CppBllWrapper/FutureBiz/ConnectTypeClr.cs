/*
 * Connection back ends numbered from zero, with Unknown last at four.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum ConnectTypeClr
    {
        TbFuture,
        CTP,
        Femas,
        Simulation,
        Unknown
    }
}
