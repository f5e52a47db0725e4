/*
 * Content-only control that SetupToolTip creates as the tooltip for the trigger buy and sell
 * buttons.
 */
using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TriggerPlaceOrderToolTip.xaml 的交互逻辑
    /// </summary>
    public partial class TriggerPlaceOrderToolTip : UserControl
    {
        public TriggerPlaceOrderToolTip()
        {
            InitializeComponent();
        }
    }
}
