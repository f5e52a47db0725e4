/*
 * Code-behind for the commodity list settings control. It only loads its markup and sets no
 * DataContext in code, so its binding source is not chosen here.
 */
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Settings;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// CommondityListSettings.xaml 的交互逻辑
    /// </summary>
    public partial class CommondityListSettings : BaseUserControl
    {
        public CommondityListSettings()
        {
            InitializeComponent();
        }
    }
}
