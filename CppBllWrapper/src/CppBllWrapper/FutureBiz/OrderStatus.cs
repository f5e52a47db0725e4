/*
 * Order states numbered from Uncommitted at zero; SysCancelled comes after UnknownStatus at seven,
 * and UnknownOS aliases UnknownStatus.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum OrderStatus
    {
        Uncommitted,
        Unfilled,
        Filled,
        PartiallyFilled,
        PartiallyCancelled,
        Cancelled,
        UnknownStatus,
        SysCancelled,
        UnknownOS = UnknownStatus
    }
}
