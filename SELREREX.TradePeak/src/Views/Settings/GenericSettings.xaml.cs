/*
 * Code-behind for the general settings control. Both constructors only load the markup, and the
 * GeneralSettings argument is not read.
 */
using System.Windows.Controls;
using System.Windows;
using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// GenericSettings.xaml 的交互逻辑
    /// </summary>
    public partial class GenericSettings : UserControl
    {
        public GenericSettings()
        {
            InitializeComponent();
        }

        public GenericSettings(GeneralSettings gs)
            : this()
        {
        }
    }
}
