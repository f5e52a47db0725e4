/*
 * Code-behind for the change-trade-password view: it binds a ChangeTradePwdViewModel for the given
 * account and closes the hosting window when the view model raises ClosingRequest with a true
 * result.
 */
using System.Windows;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Account;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Account
{
    /// <summary>
    /// ChangeTradePwd.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeTradePwd
    {
        public ChangeTradePwd(TradeUserEntity tradeAcc)
        {
            InitializeComponent();
            ChangeTradePwdViewModel viewModel = new ChangeTradePwdViewModel(tradeAcc);
            viewModel.ClosingRequest += new System.EventHandler<DialogEventArgs>(viewModel_ClosingRequest);
            this.DataContext = viewModel;
        }

        void viewModel_ClosingRequest(object sender, DialogEventArgs e)
        {
            // A false or null result leaves the host window open; only true is passed on, and
            // setting DialogResult closes a host shown with ShowDialog.
            if (e.DialogResult == true)
            {
                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.DialogResult = true;
                }
            }
        }
    }
}
