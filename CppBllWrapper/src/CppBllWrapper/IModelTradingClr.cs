namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;

    /// <summary>
    /// Strategy (mode) orders: orders placed together with their trigger and cover conditions.
    /// Changes of a strategy come back through IModelTradingCallbackClr.
    /// </summary>
    public interface IModelTradingClr
    {
        void SetCallback(IModelTradingCallbackClr callback);
        CallResult PlaceOrderWithCoverStrategyBatch(List<PlaceOrder> orders, List<ConditionData> coverConditions, List<ConditionData> coverAddConditions);
        CallResult PlaceTriggerOrderWithCoverStrategyBatch(List<PlaceOrder> orders, List<ConditionData> triggerConditions, List<ConditionData> triggerAddConditions, List<ConditionData> coverConditions, List<ConditionData> coverAddConditions);
        CallResult AdjustPositionSize(List<PlaceOrder> orders, List<ConditionData> coverConditions, List<ConditionData> coverAddConditions);
        CallResult AdjustPositionSizeDirectly(List<PlaceOrder> orders);
        CallResult CancelByStrategyId(string strategyId);
    }

    public interface IModelTradingCallbackClr
    {
        void OnModelTradeChanged(ModelTradingData data);
    }
}
