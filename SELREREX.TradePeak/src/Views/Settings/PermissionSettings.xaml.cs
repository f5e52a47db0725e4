/*
 * Code-behind for the permission settings control. Both constructors only load the markup.
 */
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// PermissionSettings.xaml 的交互逻辑
    /// </summary>
    public partial class PermissionSettings : UserControl
    {
        public PermissionSettings()
        {
            InitializeComponent();
        }

      
      
        /// <summary>
        /// The model type is fully qualified because this view class shares the name
        /// PermissionSettings. The argument is not read.
        /// </summary>
        public PermissionSettings(SELREREX.TradePeak.Models.PermissionSettings ps)
            : this()
        {
        }
    }
}
