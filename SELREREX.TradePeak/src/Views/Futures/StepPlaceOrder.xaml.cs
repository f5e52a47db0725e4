/*
 * Code-behind that only loads its XAML, with no data context or handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// StepPlaceOrder.xaml 的交互逻辑
    /// </summary>
    public partial class StepPlaceOrder : UserControl
    {
        public StepPlaceOrder()
        {
            InitializeComponent();
        }
    }
}
