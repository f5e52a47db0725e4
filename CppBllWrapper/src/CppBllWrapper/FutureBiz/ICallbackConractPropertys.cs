/*
 * Callback registered through IMarketDataCenter.Subscribe to receive contract properties as a
 * list.
 */
namespace CppBllWrapper.FutureBiz
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ICallbackConractPropertys
    {
        void OnConractProperty(List<ContractProperty> props);
    }
}
