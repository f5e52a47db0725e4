/*
 * Code-behind for the margin-rate view; it only loads its XAML.
 */
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Account
{
    /// <summary>
    /// MarginRate.xaml 的交互逻辑
    /// </summary>
    public partial class MarginRate
    {
        public MarginRate()
        {
            InitializeComponent();
        }
    }
}
