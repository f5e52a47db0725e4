/*
 * Receives model-trading callbacks and hands each ModelTradingData to the DataCenter's
 * ModelTradeData, which replaces or appends it by strategyId.
 */
using CppBllWrapper;

namespace SELREREX.TradePeak.Service.Futures
{
    public class ModelTradingCallback : IModelTradingCallbackClr
    {
        DataCenter dataCenter;
        public ModelTradingCallback(DataCenter dataCenter)
        {
            this.dataCenter = dataCenter;
        }
        public void OnModelTradeChanged(ModelTradingData mtData)
        {
            dataCenter.ModelTradeData.AddModelTradingData(mtData);
        }
    }
}
