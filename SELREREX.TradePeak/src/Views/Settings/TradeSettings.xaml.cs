/*
 * Code-behind for a settings user control that builds its layout from XAML, with a second
 * constructor that takes a trade settings model.
 */
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.Service;
using SELREREX.Utility;
using System.Security;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// TradeSettings.xaml 的交互逻辑
    /// </summary>
    public partial class TradeSettings : BaseUserControl
    {
        public TradeSettings()
        {
            // Builds the control tree from the XAML markup; named elements stay unset until this
            // call returns.
            InitializeComponent();
        }

        /// <summary>
        /// Chaining through this() makes InitializeComponent run before any body code of this
        /// overload.
        /// </summary>
        public TradeSettings(SELREREX.TradePeak.Models.TradeSettings ts)
            : this()
        {

        }
    }
}
