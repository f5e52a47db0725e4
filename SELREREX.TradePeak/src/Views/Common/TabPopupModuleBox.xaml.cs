/*
 * Code-behind that only loads this control's XAML layout; it has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// TabPopupModuleBox.xaml 的交互逻辑
    /// </summary>
    public partial class TabPopupModuleBox : UserControl
    {
        public TabPopupModuleBox()
        {
            InitializeComponent();
        }
    }
}
