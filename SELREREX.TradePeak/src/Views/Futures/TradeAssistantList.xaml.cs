/*
 * Code-behind for a user control that lists trade-assistant records in the grid dgMIList. It
 * creates a TradeAssistantListViewModel that holds a reference back to the control. On Loaded it
 * caches the grid's ScrollViewer and sets a per-user column-layout file. It resets sorting and
 * scrolling on request and turns the Left and Right keys into double horizontal scroll steps.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Properties;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;
namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TradeAssistantList.xaml 的交互逻辑
    /// </summary>
    public partial class TradeAssistantList : BaseUserControl,  IDataList, IWindowView
    {
        
        /// <summary>
        /// Filled in by the Loaded handler; it is null before that, which ScrollGridToDataRow
        /// allows for.
        /// </summary>
        ScrollViewer svDataGrid;
        /// <summary>
        /// Fetched on the first key press, separately from svDataGrid.
        /// </summary>
        ScrollViewer scrollbar;
        public TradeAssistantList()
        {
            InitializeComponent();
            // The view model is given this control so it can open windows and reset the grid
            // through the implemented interfaces.
            DataContext = new TradeAssistantListViewModel(this);
            // Read by the Loaded handler to name the layout file, so it must be set first.
            ModuleItemInfo = ModuleItemConstant.TradeAssistantList;
            this.Loaded += new RoutedEventHandler(TradeAssistantList_Loaded);
        }

        void TradeAssistantList_Loaded(object sender, RoutedEventArgs e)
        {
            svDataGrid = ControlHelper.GetScrollViewer(dgMIList);
            // The file is "<UserLayoutFilePath>\<module content name>.xml", one for each module.
            dgMIList.ColumnInfoSaveFile = string.Format("{0}\\{1}.xml", SystemConfig.UserLayoutFilePath,
                                                      CommonHelper.GenericModuleContentName(ModuleItemInfo, ""));
        }


        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            bool? dResult = null;
            BaseWindow window = null;
            switch (viewName)
            {
                // Only the default case exists, so window stays null and every call returns null
                // with no dialog shown.
                default:
                    break;
            }

            if (window != null)
            {
                dResult = window.ShowDialog();
            }
            return dResult;
        }
        public void HideWindows(ViewName viewName)
        {
        }

        /// <summary>
        /// Clears the sort arrows and sort descriptions so rows appear in source order, then
        /// scrolls to the top.
        /// </summary>
        public void ScrollGridToDataRow(object data)
        {
            foreach (DataGridColumn column in dgMIList.Columns)
            {
                column.SortDirection = null;
            }
            dgMIList.Items.SortDescriptions.Clear();
            // Skipped if the control has not loaded yet.
            if (svDataGrid != null)
                svDataGrid.ScrollToTop();
        }


        /// <summary>
        /// Hides the base member with new and forwards to it unchanged.
        /// </summary>
        public new void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);
        }

        private void dgMIList_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (scrollbar == null)
            {
                scrollbar = ControlHelper.GetScrollViewer(dgMIList);
            }
            if (e.Key == Key.Right)
            {
                // Two line steps per key press, and Handled keeps the grid from moving its current
                // cell.
                scrollbar.LineRight();
                scrollbar.LineRight();
                e.Handled = true;
                return;
            }
            if (e.Key == Key.Left)
            {
                scrollbar.LineLeft();
                scrollbar.LineLeft();
                e.Handled = true;
                return;
            }
            
        }
    }
  
}
