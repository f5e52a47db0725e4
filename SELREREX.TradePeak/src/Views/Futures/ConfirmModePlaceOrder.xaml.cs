/*
 * Displays the order-confirmation view. It sets no data context of its own, so it uses whatever it
 * inherits.
 */
namespace SELREREX.TradePeak.Views.Futures
{
    using SELREREX.TradePeak.Views.Common;

    /// <summary>
    /// ConfirmModePlaceOrder.xaml 的交互逻辑
    /// </summary>
    public partial class ConfirmModePlaceOrder : BaseUserControl
    {
        public ConfirmModePlaceOrder()
        {
            this.InitializeComponent();
        }
    }
}
