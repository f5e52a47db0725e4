/*
 * Code-behind for a user control that shows model trading records in the grid dgList. The
 * constructor creates a ModelTradingListViewModel, passing the control itself so the view model
 * can call back through IDataList and IWindowView. It also binds the cancel-all button to that
 * view model. The Loaded handler caches the grid's ScrollViewer and points the grid's
 * column-layout file at a per-user path. ShowWindows opens a modal confirmation dialog. The Left
 * and Right keys are taken over to scroll the grid sideways.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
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
    /// ModelTradingList.xaml 的交互逻辑
    /// </summary>
    public partial class ModelTradingList : BaseUserControl,  IDataList, IWindowView
    {
        /// <summary>
        /// Set only in the Loaded handler, so it is null before the control loads;
        /// ScrollGridToDataRow checks for that.
        /// </summary>
        ScrollViewer svDataGrid;
        /// <summary>
        /// Looked up lazily on the first key press and kept separate from svDataGrid.
        /// </summary>
        ScrollViewer scrollbar;
        public ModelTradingListViewModel ViewModel
        {
            // Null if DataContext has been replaced by something other than a
            // ModelTradingListViewModel.
            get { return DataContext as ModelTradingListViewModel; }
        }
        public ModelTradingList()
        {
            InitializeComponent();
            // Must come before SetBinding, which reads DataContext as the binding source at the
            // moment it runs.
            DataContext = new ModelTradingListViewModel(this);
            // Must be set before Loaded fires, since the Loaded handler builds the layout file
            // name from it.
            ModuleItemInfo = ModuleItemConstant.ModelTradingList;
            this.Loaded += new RoutedEventHandler(ModelTradingList_Loaded);
            SetBinding();
        }

        void ModelTradingList_Loaded(object sender, RoutedEventArgs e)
        {
            svDataGrid = ControlHelper.GetScrollViewer(dgList);
            // Gives "<UserLayoutFilePath>\<module content name>.xml", one layout file for each
            // module.
            dgList.ColumnInfoSaveFile = string.Format("{0}\\{1}.xml", SystemConfig.UserLayoutFilePath,
                                                      CommonHelper.GenericModuleContentName(ModuleItemInfo, ""));
        }

        private void SetBinding()
        {
            // The source is the DataContext object at call time, so a later DataContext
            // replacement does not move this binding.
            btnCancelAll.SetBinding(Button.CommandProperty, new Binding("CancelAllModelTradingDataEntityCmd") { Source = DataContext });
        }
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            // Stays null for any view name other than ConfirmDialog, and also when the dialog
            // closes with no result.
            bool? dResult = null;
            BaseWindow window = null;
            switch (viewName)
            {
                case ViewName.ConfirmDialog:
                    window = new ConfirmDialog
                    {
                        Owner = Window.GetWindow(this),
                        ResizeMode = ResizeMode.NoResize,
                        ShowMaximizeButton = false,
                        ShowMinimizeButton = true,
                        Title = Properties.Resources.SystemPrompt,
                        Message = string.Format("{0}", outParameter)
                    };

                    break;
                default:
                    break;
            }

            if (window != null)
            {
                // Blocks until the dialog closes and returns its DialogResult.
                dResult = window.ShowDialog();
            }
            return dResult;
        }
        public void HideWindows(ViewName viewName)
        {
        }

        /// <summary>
        /// Removes the sort arrows and the view's sort descriptions so rows return to source order,
        /// then scrolls to the top.
        /// </summary>
        public void ScrollGridToDataRow(object data)
        {
            foreach (DataGridColumn column in dgList.Columns)
            {
                column.SortDirection = null;
            }
            dgList.Items.SortDescriptions.Clear();
            if (svDataGrid != null)
                svDataGrid.ScrollToTop();
        }


        /// <summary>
        /// Declared with new, so it hides the base member and simply forwards to it.
        /// </summary>
        public new void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);
        }

        private void dgList_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (scrollbar == null)
            {
                scrollbar = ControlHelper.GetScrollViewer(dgList);
            }
            // Each arrow key scrolls two lines, and marking it handled stops the DataGrid's own
            // cell navigation for that key.
            if (e.Key == Key.Right)
            {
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
