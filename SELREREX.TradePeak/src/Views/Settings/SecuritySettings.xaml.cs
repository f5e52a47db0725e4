/*
 * Code-behind for the security settings control. Both constructors only load the markup.
 */
using System.Windows.Controls;
using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// SecuritySettings.xaml 的交互逻辑
    /// </summary>
    public partial class SecuritySettings : UserControl
    {
        public SecuritySettings()
        {
            InitializeComponent();
        }
       

        
     
     
        /// <summary>
        /// Fully qualified because this view class is also named SecuritySettings. The argument is
        /// not read.
        /// </summary>
        public SecuritySettings(SELREREX.TradePeak.Models.SecuritySettings ss)
            : this()
        {
        }
    }
}
