/*
 * Shows K-line data through a view model built from the last K-line, tick data and time type, and
 * implements IWindowView so a K-line detail dialog can be opened with ShowWindows and closed with
 * HideWindows. The control passes itself to that view model. The window opened last for each view
 * name is kept in a dictionary, so HideWindows can find it.
 */
using CppBllWrapper;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Common;
using SELREREX.Utility;


namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// Interaction logic for ShowKLineData.xaml
    /// </summary>
    public partial class ShowKLineData : BaseUserControl, IWindowView
    {
        public ShowKLineDataViewModel ViewModel
        {
            get
            {
                return this.DataContext as ShowKLineDataViewModel;
            }
        }
        /// <summary>
        /// Holds the window opened last for each view name, and HideWindows reads it; an entry
        /// stays after its window closes.
        /// </summary>
        private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();
        public ShowKLineData(CppBllWrapper.KLine lastKline, TickDeepLevelEntity tickdata, CppBllWrapper.TimeType timeType)
        {
            this.InitializeComponent();
            ShowKLineDataViewModel vm = new ShowKLineDataViewModel(this, lastKline, tickdata, timeType);
            this.DataContext = vm;
        }

        /// <summary>
        /// For KLineDatInfo, parameters[0] must be a KLine, or the cast throws, while parameters[1]
        /// (time level) and parameters[2] (instrument id) fall back to null if they are not
        /// strings; any other view name returns null.
        /// </summary>
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            bool? dialogResult = null;
            BaseUserControl baseUserControl = null;
            BaseWindow baseWindow = null;
            
            switch (viewName)
            {
                case ViewName.KLineDatInfo:
                    //K线详情
                    CppBllWrapper.KLine kline = (CppBllWrapper.KLine)parameters[0];
                    string strTimeLevel = parameters[1] as string;
                    string strInstID = parameters[2] as string;
                    baseUserControl = new KLineDatInfo(kline, strTimeLevel, strInstID);
                    baseWindow = ClientHelper.CreateBaseWindow(baseUserControl, true, true, true);
                    break;
            }
            // A null window is stored too, for an unhandled view name, replacing any earlier
            // entry, so a later HideWindows for that name does nothing.
            if (dicWindow.ContainsKey(viewName))
            {
                dicWindow[viewName] = baseWindow;
            }
            else
            {
                dicWindow.Add(viewName, baseWindow);
            }
            if (baseWindow != null)
            {
                // ShowDialog blocks until the dialog closes and yields its DialogResult.
                dialogResult = baseWindow.ShowDialog();
            }
            return dialogResult;
        }

        /// <summary>
        /// Closes the recorded window for the name; does nothing when none was recorded or the
        /// entry is null.
        /// </summary>
        public void HideWindows(ViewName viewName)
        {
            BaseWindow window = null;
            if (dicWindow.ContainsKey(viewName))
            {
                window = dicWindow[viewName];
            }
            if (window != null)
            {
                window.Close();
            }
        }

        public void ScrollGridToDataRow(object data)
        {

        }
    }
}
