/*
 * Receives batches of contract properties through the ICallbackConractPropertys callback and
 * passes each non-empty batch to the shared DataCenter stores and then to a market data
 * subscription.
 */
using CppBllWrapper.FutureBiz;
using System.Collections.Generic;
using SELREREX.TradePeak.Service.Futures;

namespace SELREREX.TradePeak.Service
{
    public class ContractPropertyCallback : ICallbackConractPropertys
    {
        DataCenter dataCenter;

        public ContractPropertyCallback(DataCenter dataCenter)
        {
            this.dataCenter = dataCenter;
        }

        public void OnConractProperty(List<ContractProperty> props)
        {
            // Null or empty batches are ignored, with nothing stored, subscribed or thrown.
            if (props != null && props.Count > 0)
            {
                dataCenter.ContractPropertyData.AddContractProperty(props);//添加合约到内存
                dataCenter.MarketDataDeepLevelData.AddTickDeepLevel(props);

                DataManager.Instance.SubscribeMarketData(props);
            }
        }

    }
}
