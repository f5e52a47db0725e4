/*
 * Trading page whose constructor loads its XAML and registers the exchange-quotes pane with the
 * base trading page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// SimplePlacePage.xaml 的交互逻辑
    /// </summary>
    public partial class SimplePlacePage : BaseTradingPage
    {
        public SimplePlacePage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because dpExchQuotes only exists once the XAML has
            // loaded.
            SetDockablePaneQuotes(dpExchQuotes);
        }
    }
}
