/*
 * Shows the program's version text, taken from CommonHelper.VersionInfo, in the tbVersion element
 * once the XAML is loaded.
 */
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// AboutUs.xaml 的交互逻辑
    /// </summary>
    public partial class AboutUs : BaseUserControl
    {
        public AboutUs()
        {
            InitializeComponent();

            this.tbVersion.Text = CommonHelper.VersionInfo;
        }
    }
}
