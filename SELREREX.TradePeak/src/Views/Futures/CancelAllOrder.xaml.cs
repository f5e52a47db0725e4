/*
 * Module view for cancelling orders in bulk; it creates its own view model, which ViewModel
 * exposes with its type.
 */
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// CancelAllOrder.xaml 的交互逻辑：按账户、合约和买卖开平筛选后批量撤单
    /// </summary>
    public partial class CancelAllOrder : BaseUserControl
    {
        public CancelAllOrderViewModel ViewModel
        {
            // Gives null if the data context is later replaced by an object of another type.
            get { return DataContext as CancelAllOrderViewModel; }
        }

        public CancelAllOrder()
        {
            InitializeComponent();
            DataContext = new CancelAllOrderViewModel();
        }
    }
}
