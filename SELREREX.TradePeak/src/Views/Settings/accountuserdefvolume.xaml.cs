/*
 * Code-behind for the AccountUserDefVolume control. It only loads its markup and sets no
 * DataContext in code.
 */
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Settings;
using System.Windows.Controls;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// AccountUserDefVolume.xaml 的交互逻辑
    /// </summary>
    public partial class AccountUserDefVolume : UserControl
    {

        public AccountUserDefVolume()
        {
            InitializeComponent();
        }

    } 
}
