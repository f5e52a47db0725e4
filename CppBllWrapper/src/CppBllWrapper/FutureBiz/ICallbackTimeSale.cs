/*
 * Callback registered per CodeID through IMarketDataCenter to receive TimeSale lists.
 */
namespace CppBllWrapper.FutureBiz
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ICallbackTimeSale
    {
        void OnTimeSales(List<TimeSale> datas);
    }
}
