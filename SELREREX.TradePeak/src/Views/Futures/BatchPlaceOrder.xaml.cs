/*
 * Module view for batch order placement; it creates its own view model and marks itself as the
 * BatchPlaceOrder module.
 */
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// BatchPlaceOrder.xaml 的交互逻辑（ModuleItemConstant.BatchPlaceOrder 的模块视图）
    /// </summary>
    public partial class BatchPlaceOrder : BaseUserControl
    {
        public BatchPlaceOrder()
        {
            InitializeComponent();
            // Each instance gets a view model of its own.
            DataContext = new BatchPlaceOrderViewModel();
            ModuleItemInfo = ModuleItemConstant.BatchPlaceOrder;
        }
    }
}
