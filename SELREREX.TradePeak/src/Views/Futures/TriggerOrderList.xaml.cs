/*
 * List control for trigger orders that creates its own view model and registers its module
 * identity. On Loaded it looks up the grid's scroll viewer and sets the column-layout file path.
 * ScrollGridToDataRow clears any user sorting and returns the grid to the top. Left and Right
 * arrow keys scroll the grid sideways instead of moving between cells.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TriggerOrderList.xaml 的交互逻辑
    /// </summary>
    public partial class TriggerOrderList : BaseUserControl, IDataList
    {
        public TriggerOrderListViewModel ViewModel
        {
            get
            {
                return this.DataContext as TriggerOrderListViewModel;
            }
        }

        ScrollViewer svDataGrid;
        ScrollViewer scrollbar;

        public TriggerOrderList()
        {
            InitializeComponent();

            // The view model is given a reference to this control when it is created.
            this.DataContext = new TriggerOrderListViewModel(this);

            // Must be set before Loaded runs, because the Loaded handler builds the layout file
            // name from ModuleItemInfo.
            this.ModuleItemInfo = ModuleItemConstant.TriggerOrderList;

            this.Loaded += new RoutedEventHandler(TriggerOrderList_Loaded);
        }

        /// <summary>
        /// The scroll viewer lookup happens here because the grid's visual tree only exists once
        /// the control is loaded.
        /// </summary>
        private void TriggerOrderList_Loaded(object sender, RoutedEventArgs e)
        {
            svDataGrid = ControlHelper.GetScrollViewer(this.dgCOList);
            // Produces a path such as "<UserLayoutFilePath>\<module content name>.xml", so each
            // module keeps its own column layout file.
            dgCOList.ColumnInfoSaveFile = string.Format(@"{0}\{1}.xml", SystemConfig.UserLayoutFilePath,
                CommonHelper.GenericModuleContentName(ModuleItemInfo));
        }

        /// <summary>
        /// This list opens no windows, so ShowWindows always returns null and HideWindows does
        /// nothing.
        /// </summary>
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            return null;
        }

        public void HideWindows(ViewName viewName)
        {

        }

        /// <summary>
        /// Clears the column sort arrows and the sort descriptions so rows return to source order,
        /// then scrolls to the top. The scroll is skipped if no viewer was found at load.
        /// </summary>
        public void ScrollGridToDataRow(object data)
        {
            foreach (DataGridColumn col in dgCOList.Columns)
            {
                col.SortDirection = null;
            }
            dgCOList.Items.SortDescriptions.Clear();
            if (svDataGrid != null)
            {
                svDataGrid.ScrollToTop();
            }
        }

        public new void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);
        }

        /// <summary>
        /// The scroll viewer is looked up on first key press. Each arrow scrolls two line steps.
        /// Setting Handled in the preview event stops the grid's own arrow handling.
        /// </summary>
        private void dgCOList_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (scrollbar == null)
            {
                scrollbar = ControlHelper.GetScrollViewer(this.dgCOList);
            }
            if (e.Key == Key.Right)
            {
                scrollbar.LineRight();
                scrollbar.LineRight();
                e.Handled = true;
            }
            else if (e.Key == Key.Left)
            {
                scrollbar.LineLeft();
                scrollbar.LineLeft();
                e.Handled = true;
            }

        }
    }
}
