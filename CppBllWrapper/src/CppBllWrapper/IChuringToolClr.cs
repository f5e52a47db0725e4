namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;

    /// <summary>
    /// Orders with a stop monitor, and condition (trigger) orders. Results come back through
    /// IChuringToolCallbackClr.
    /// </summary>
    public interface IChuringToolClr
    {
        void SetCallback(IChuringToolCallbackClr callback);
        CallResult PlaceOrder(List<PlaceOrder> orders, MonitorParam monitorParam);
        CallResult PlaceConditionOrder(List<PlaceOrder> orders, double triggerPrice, double lastPrice, MonitorParam monitorParam);
        /// <summary>
        /// The offset is a fraction of the price when isPercent is set, otherwise a price distance.
        /// </summary>
        CallResult PlaceStopProfitConditionOrder(List<PlaceOrder> orders, double offset, bool isPercent, MonitorParam monitorParam);
        CallResult CancelConditionOrder(string orderNo);
        CallResult StopMonitor(string monitorId);
    }

    public interface IChuringToolCallbackClr
    {
        void OnOrderMornitorItem(MonitorItem item);
        void OnConditionOrder(ConditionOrder order);
    }
}
