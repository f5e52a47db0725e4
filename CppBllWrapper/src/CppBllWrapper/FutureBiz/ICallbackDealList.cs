/*
 * Callback registered per CodeID through IMarketDataCenter to receive DealList batches.
 */
namespace CppBllWrapper.FutureBiz
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ICallbackDealList
    {
        void OnDealLists(List<DealList> datas);
    }
}
