/*
 * Code-behind that only loads this panel's XAML layout; it has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// UcGangedGroupPanel.xaml 的交互逻辑
    /// </summary>
    public partial class UcGangedGroupPanel : UserControl
    {
        public UcGangedGroupPanel()
        {
            InitializeComponent();
        }
    }
}
