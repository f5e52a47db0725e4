using System.Windows;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// ConfirmAdjustPosition.xaml 的交互逻辑
    /// </summary>
    public partial class ConfirmAdjustPosition : BaseUserControl
    {
        /// <summary>
        /// The caller sets DataContext: the order board's view model (PlaceOrder) or the position
        /// wizard's view model (PositionList).
        /// </summary>
        public ConfirmAdjustPosition()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each view model has its own send command; both send the checked rows and close the
        /// window.
        /// </summary>
        private void ButtonSend_Click(object sender, RoutedEventArgs e)
        {
            BaseTradeViewModel tradeViewModel = DataContext as BaseTradeViewModel;
            if (tradeViewModel != null)
            {
                tradeViewModel.SendAdjustPlaceOrderCmd.Execute(null);
                return;
            }
            PositionWizardViewModel wizardViewModel = DataContext as PositionWizardViewModel;
            if (wizardViewModel != null)
            {
                wizardViewModel.SendPlaceOrderCmd.Execute(null);
            }
        }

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
