/*
 * Price offset choices, numbered from appoint at zero to anyprice at four.
 */
namespace CppBllWrapper
{
    public enum PriceOffsetType
    {
        appoint,
        opponent,
        hangingunit,
        latest,
        anyprice
    }
}
