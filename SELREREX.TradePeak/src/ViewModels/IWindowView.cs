namespace SELREREX.TradePeak.ViewModels
{
    /// <summary>
    /// The view side of a view model: opens and closes the dialogs and windows named by ViewName.
    /// ShowWindows returns the dialog result where the view shows a dialog, otherwise null.
    /// </summary>
    public interface IWindowView
    {
        bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters);

        void HideWindows(ViewName viewName);

        void ZoomWindow(bool isFull);
    }

    /// <summary>
    /// The dialogs and windows a view model asks its view to open or close.
    /// </summary>
    public enum ViewName
    {
        None,
        AccountUserDefMultiple,
        AddCustomQuotes,
        AddTradeUser,
        AdjustPosition,
        BankFuturesTransfer,
        CancelAllOrder,
        ChangeTradePwd,
        ClearSort,
        ConfirmAdjustPosition,
        ConfirmDialog,
        ConfirmModePlaceOrder,
        ConfirmPlaceOrder,
        ConfirmTriggerPlaceOrder,
        CoverPosition,
        CustomQuotes,
        KLineChart,
        KLineDatInfo,
        MakeOrder,
        ModelTradingList,
        OrderList,
        PlaceOrderPrompt,
        PositionCalculator,
        PositionList,
        RestoreSort,
        SaveSort,
        SelectFile,
        Settings,
        ShowPositionWizzard,
        TimeSharingChart,
        TopItem,
        TradeCancleSettings,
        TradeList,
        TradeLogin,
        TriggerOrderList,
        TriggerPlaceOrderPrompt,
        UserRegister,
        // The account list's names for the windows it opens.
        BankFForm = BankFuturesTransfer,
        ShowPositionForm = PositionList,
        ShowOrderListForm = OrderList,
        ShowTradeListForm = TradeList,
        ShowTriggerOrderForm = TriggerOrderList,
        ShowModelTradingForm = ModelTradingList
    }
}
