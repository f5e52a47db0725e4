/*
 * Pairs one KLine with the CodeID and TimeType it belongs to.
 */
namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;

    public struct KLineWithCodeId
    {
        public TimeType timeType;
        public CodeID codeId;
        public KLine kline;
    }
}
