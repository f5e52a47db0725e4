using System.Windows;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// ConfirmTriggerPlaceOrder.xaml 的交互逻辑
    /// </summary>
    public partial class ConfirmTriggerPlaceOrder : BaseUserControl
    {
        /// <summary>
        /// The caller sets DataContext to the view model whose RspPlaceOrderList is confirmed;
        /// its SendTriggerPlaceOrderCmd sends the checked rows and closes the window.
        /// </summary>
        public ConfirmTriggerPlaceOrder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing without a result sends nothing.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
