/*
 * Code-behind for the bank-futures transfer view: it loads the XAML and binds a view model built
 * from this view and the given trade account.
 */
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels.Account;
using SELREREX.TradePeak.Views.Common;
namespace SELREREX.TradePeak.Views.Account
{
    /// <summary>
    /// BankFuturesTransfer.xaml 的交互逻辑
    /// </summary>
    public partial class BankFuturesTransfer
    {
        public BankFuturesTransfer(TradeAccountInfo tradeAccountList)
        {
            InitializeComponent();
            this.DataContext = new BankFuturesTransferViewModel(this, tradeAccountList);
        }
    }
}
