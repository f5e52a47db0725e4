/*
 * Code-behind for a settings user control that only loads its XAML. It sets no data context of its
 * own, so it uses whatever it inherits from its parent.
 */
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TradeAssistantSettings.xaml 的交互逻辑
    /// </summary>
    public partial class TradeAssistantSettings : UserControl
    {
        public TradeAssistantSettings()
        {
            InitializeComponent();

        }
    }

}
