/*
 * Pairs one TimeSale with the CodeID it belongs to.
 */
namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;

    public struct TimeSaleWithCodeId
    {
        public CodeID codeId;
        public TimeSale timesale;
    }
}
