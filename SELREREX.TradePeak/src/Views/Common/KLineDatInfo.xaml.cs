/*
 * Shows details for one K-line bar, handing the bar and its two type strings to its view model,
 * and implements IWindowView without opening or closing any windows.
 */
using System.Windows;
using System.Windows.Markup;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Common;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// KLineDatInfo.xaml 的交互逻辑
    /// </summary>
    public partial class KLineDatInfo : BaseUserControl, IWindowView
    {
        public KLineDatInfoViewModel ViewModel
        {
            get { return this.DataContext as KLineDatInfoViewModel; }
        }
        public KLineDatInfo(CppBllWrapper.KLine kline,string klineType,string ticktype)
        {
            this.InitializeComponent();
            this.DataContext = new KLineDatInfoViewModel(this, kline, klineType, ticktype);
        }

        #region IWindowView 成员

        /// <summary>
        /// Never opens a window and always returns null.
        /// </summary>
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            return null;
        }

        public void HideWindows(ViewName viewName)
        { 
        }

        #endregion
    }
}
