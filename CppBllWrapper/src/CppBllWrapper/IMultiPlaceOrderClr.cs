namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;

    /// <summary>
    /// Splits one order over several trade accounts, and turns opens into covers where the
    /// account holds the opposite position.
    /// </summary>
    public interface IMultiPlaceOrderClr
    {
        List<PlaceOrder> MultiOrderCal(List<TradeAccountID> tradeAccs, PlaceOrderData orderData, PlaceOrderRule rule);
        List<PlaceOrder> CalcAutoOpenCover(List<PlaceOrder> orders);
    }
}
