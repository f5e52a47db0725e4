using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// CustomTabContent.xaml 的交互逻辑
    /// </summary>
    public partial class CustomTabContent : UserControl
    {
        /// <summary>
        /// Header content of a quote pane; its data context is the pane's FuturesQuotesViewModel.
        /// It holds the category filter and the linkage groups, with no code-behind logic.
        /// </summary>
        public CustomTabContent()
        {
            InitializeComponent();
        }
    }
}
