/*
 * Wraps a market details view model for one contract code. The code is given at construction, and
 * TimeSharingChart later moves it with ChangeCodeIDExecute when its own code changes.
 */
using CppBllWrapper;
using System.Windows.Controls;
using SELREREX.TradePeak.ViewModels.Common;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// MarketDetails.xaml 的交互逻辑
    /// </summary>
    public partial class MarketDetails : BaseUserControl
    {
        public MarketDetailsViewModel ViewModel
        {
            get
            {
                return DataContext as MarketDetailsViewModel;
            }
        }

        public MarketDetails(CodeID codeId)
        {
            InitializeComponent();
            DataContext = new MarketDetailsViewModel(codeId);
        }
    }
}
