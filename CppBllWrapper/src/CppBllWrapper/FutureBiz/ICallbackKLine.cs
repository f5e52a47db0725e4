/*
 * Callback receiving KLine batches for a CodeID and TimeType subscribed through IMarketDataCenter.
 */
namespace CppBllWrapper.FutureBiz
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ICallbackKLine
    {
        void OnKLines(List<KLine> kLines);
    }
}
