using CppBllWrapper;

namespace SELREREX.TradePeak.Service.Futures
{
    public class ChuringToolCallback : IChuringToolCallbackClr
    {
        DataCenter dataCenter;
        public ChuringToolCallback(DataCenter dataCenter)
        {
            this.dataCenter = dataCenter;
        }

        /// <summary>
        /// Stop monitors go to the monitor store, keyed by id.
        /// </summary>
        public void OnOrderMornitorItem(MonitorItem item)
        {
            dataCenter.MonitorItemData.AddMonitorItem(item);
        }

        /// <summary>
        /// Condition orders go to the condition order store, keyed by order number.
        /// </summary>
        public void OnConditionOrder(ConditionOrder order)
        {
            dataCenter.ConditionOrderData.AddConditionOrder(order);
        }
    }
}
