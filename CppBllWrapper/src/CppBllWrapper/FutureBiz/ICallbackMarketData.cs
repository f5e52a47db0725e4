/*
 * Callback receiving TickDeepLevel lists for one or many CodeIDs subscribed through
 * IMarketDataCenter.
 */
namespace CppBllWrapper.FutureBiz
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ICallbackMarketData
    {
        void OnMarketData(List<TickDeepLevel> ticks);
    }
}
