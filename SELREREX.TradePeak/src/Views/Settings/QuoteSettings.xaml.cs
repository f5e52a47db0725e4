/*
 * Code-behind for the quote settings control. Both constructors only load the markup.
 */
using System.Windows.Controls;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// QuoteSettings.xaml 的交互逻辑
    /// </summary>
    public partial class QuoteSettings : BaseUserControl
    {
        public QuoteSettings()
        {
            InitializeComponent();
        }

      
       

        /// <summary>
        /// Fully qualified because this view class is also named QuoteSettings. The argument is not
        /// read.
        /// </summary>
        public QuoteSettings(SELREREX.TradePeak.Models.QuoteSettings qs)
            : this()
        {
        }
    }
}
