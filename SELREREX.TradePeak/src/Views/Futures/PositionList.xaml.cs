/*
 * Code-behind for a futures position grid. The constructor builds a PositionListViewModel and
 * links it both ways with psWizard's view model. It sets that as DataContext and registers export
 * and pop-out entries in the wizard's QuoteMenus. It also wires two filter list boxes to view
 * model commands. The view model receives this instance, so it can reach ShowWindows and
 * HideWindows to open dialogs by ViewName and close them again. dicWindow links those two calls.
 * On Loaded, the main grid and the summary grid scroll together, and a right-click fixes the
 * selection before opening the context menu.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using CppBllWrapper;
using Tb.ControlExt;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;
using SELREREX.Utility.Controls;
using ConfirmDialog = SELREREX.TradePeak.Views.Common.ConfirmDialog;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// PositionList.xaml 的交互逻辑
    /// </summary>
    public partial class PositionList : BaseUserControl, IDataList
    {
        /// <summary>
        /// Created once in the constructor and also set as DataContext; the ViewModel property
        /// reads DataContext instead, so the two differ only if DataContext is replaced later.
        /// </summary>
        private PositionListViewModel psViewModel;
        /// <summary>
        /// Holds at most one window per ViewName: each open overwrites the entry, and closing never
        /// removes it, so HideWindows acts on the window most recently opened for that name.
        /// </summary>
        private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();
        /// <summary>
        /// Looked up lazily on the first key press in dgPositionSize_PreviewKeyDown and reused
        /// afterwards.
        /// </summary>
        private ScrollViewer scrollbar = null;

        /// <summary>
        /// Returns null whenever DataContext is not a PositionListViewModel.
        /// </summary>
        public PositionListViewModel ViewModel
        {
            get
            {
                return this.DataContext as PositionListViewModel;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PositionList()
        {
            InitializeComponent();

            // The view model needs the wizard's view model, and the wizard gets a back reference,
            // so psViewModel must exist before this assignment.
            psViewModel = new PositionListViewModel(this, psWizard.ViewModel);
            psWizard.ViewModel.PositionListVm = psViewModel;

            DataContext = psViewModel;

            // Must be set before InitData, which builds the column layout file name from
            // ModuleItemInfo.
            ModuleItemInfo = ModuleItemConstant.PositionList;

            InitData();
            SetBinding();
        }

        /// <summary>
        /// Puts both grids' scroll viewers into one ScrollSynchronizer group so scrolling either
        /// moves the other; a grid whose scroll viewer is not found is left out. The group name
        /// comes from the current tick count, so each Loaded event gets a fresh group.
        /// </summary>
        void PositionList_Loaded(object sender, RoutedEventArgs e)
        {
            var scrollViewer1 = ControlHelper.GetScrollViewer(dgPositionSize);
            var scrollViewer2 = ControlHelper.GetScrollViewer(dgPositionSizeSummaries);
            var guid = string.Format("ScrollGroup{0}", DateTime.Now.Ticks);
            if (scrollViewer1 != null)
            {   
                ScrollSynchronizer.SetScrollGroup(scrollViewer1, guid);
            }
            if (scrollViewer2 != null)
            {   
                ScrollSynchronizer.SetScrollGroup(scrollViewer2, guid);
            }
        }

        private void InitData()
        {
            AttachEvent();

            // Column layout is saved to "<UserLayoutFilePath>\<module content name>.xml", one file
            // per module.
            dgPositionSize.ColumnInfoSaveFile = string.Format(@"{0}\{1}.xml", SystemConfig.UserLayoutFilePath, CommonHelper.GenericModuleContentName(ModuleItemInfo));

            // 修改dgPositionSize会引起dgPositionSizeSummaries变化
            var list = new ObservableCollection<TbDataGrid>();
            list.Add(dgPositionSizeSummaries);
            dgPositionSize.RelDataGrids = list;

            // Runs after the event hookup so the grid passed as the export parameter is the
            // initialised dgPositionSize.
            InitViewModelData();
        }

        private void AttachEvent()
        {
            Loaded += PositionList_Loaded;
            dgPositionSize.PreviewMouseRightButtonUp += dgPositionSize_PreviewMouseRightButtonUp;
        }

        private void SetBinding()
        {
            //筛选绑定
            ListBoxCa.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CapitalList") { Source = DataContext });
            // The action's command is bound to FilterCapitalCmd and its parameter to the list
            // box's SelectedItem, so each SelectionChanged runs the command with the newly
            // selected item.
            var binding = new Binding("FilterCapitalCmd") { Source = DataContext };
            var cmd = new InvokeCommandAction();
            BindingOperations.SetBinding(cmd, InvokeCommandAction.CommandProperty, binding);
            binding = new Binding("SelectedItem") { Source = ListBoxCa };
            BindingOperations.SetBinding(cmd, InvokeCommandAction.CommandParameterProperty, binding);

            // Fully qualified because System.Windows also defines an EventTrigger type.
            var selChange = new System.Windows.Interactivity.EventTrigger("SelectionChanged");
            selChange.Actions.Add(cmd);
            Interaction.GetTriggers(ListBoxCa).Add(selChange);

            //分类筛选
            ListBoxCg.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CategorylList") { Source = DataContext });
            // Same pattern as above, for category filtering with FilterCategoryCmd.
            binding = new Binding("FilterCategoryCmd") { Source = DataContext };
            var cmdCat = new InvokeCommandAction();
            BindingOperations.SetBinding(cmdCat, InvokeCommandAction.CommandProperty, binding);
            binding = new Binding("SelectedItem") { Source = ListBoxCg };
            BindingOperations.SetBinding(cmdCat, InvokeCommandAction.CommandParameterProperty, binding);

            var selChangeCat = new System.Windows.Interactivity.EventTrigger("SelectionChanged");
            selChangeCat.Actions.Add(cmdCat);
            Interaction.GetTriggers(ListBoxCg).Add(selChangeCat);
        }

        private void InitViewModelData()
        {
            //右键菜单导出CSV文件
            var mie = new MenuItemEntity
            {
                Text = "导出",
                ClickCommand = psViewModel.DataGridExportCSVFileCmd,
                CmdParams = dgPositionSize
            };
            // The export entry passes the grid itself as the command parameter so the command
            // knows which grid to export.
            psViewModel.PswViewModel.QuoteMenus.Add(mie);

            //右键菜单独立窗口
            var mie2 = new MenuItemEntity
            {
                Text = "弹出窗口",
                ClickCommand = psViewModel.ZoomWindowCmd
            };
            // The pop-out entry has no parameter; both entries are appended to the wizard's shared
            // QuoteMenus list.
            psViewModel.PswViewModel.QuoteMenus.Add(mie2);
        }

        public void ScrollGridToDataRow(object data)
        {
            // Queued on the dispatcher, so the caller returns before the grid scrolls.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                //查找指定合约前,先清除排序设置,因为设置了排序的表格可能是嵌入了行的
                foreach (DataGridColumn dgc in dgPositionSize.Columns)
                {
                    dgc.SortDirection = null;
                }
                dgPositionSize.Items.SortDescriptions.Clear();
                dgPositionSize.ScrollIntoView(data);
            }));
        }

        private void DgPositionSize_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid == null)
            {
                return;
            }

            // Only a double-click that lands on a row, with exactly one row selected, opens an
            // order for that row.
            if (!ClientUtils.CheckIsClickDataGridRow(sender as DataGrid, e))
            {
                return;
            }

            if (dataGrid.SelectedItems != null && dataGrid.SelectedItems.Count == 1)
            {
                ViewModel.PositionMakeOrderCommand.Execute(dataGrid.SelectedItem);
            }
        }


        /// <summary>
        /// 键盘左右方向键事件
        /// </summary>
        /// <param name="sender">参数</param>
        /// <param name="e">参数</param>
        private void dgPositionSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys scroll horizontally two lines per press and are marked handled, so the
            // grid does not also move its cell focus.
            if (scrollbar == null)
            {
                scrollbar = ControlHelper.GetScrollViewer(dgPositionSize);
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

        private void dgPositionSize_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var dgPosition = sender as DataGrid;
            if (dgPosition == null)
            {
                return;
            }

            //右键点击时,如果是在已选中的行,则不改变,如果是点在未选中的行,则改变选中行
            int index = -1;
            // Finds the data item under the mouse; index is filled by the helper but not used
            // here.
            var rowData = ControlHelper.GetDataGridItemCurrentRow(dgPosition, e.GetPosition, out index);
            if (rowData != null)
            {
                if (dgPosition.SelectedItems != null)
                {
                    var isDataRowSelected = false;
                    // Items are compared by reference; clicking an unselected row replaces a
                    // multi-row selection with that single row.
                    foreach (var item in dgPosition.SelectedItems)
                    {
                        if (item == rowData)
                        {
                            isDataRowSelected = true;
                            break;
                        }
                    }
                    if (!isDataRowSelected)
                    {
                        dgPosition.SelectedItem = rowData;
                    }
                }
            }

            //鼠标右键弹出菜单
            if (e.ChangedButton == MouseButton.Right && e.ClickCount == 1)
            {
                // Menu items are reloaded from QuoteMenus before the menu opens.
                ViewModel.LoadCustomQuoteMIE(ViewModel.PswViewModel.QuoteMenus);
                // Setting IsOpen to false first makes the true assignment a real change even when
                // the menu is already open.
                dgPositionContextMenu.IsOpen = false;
                dgPositionContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// 根据viewName打开弹出窗口
        /// </summary>
        /// <param name="viewName">viewName</param>
        /// <param name="outParameter">输出参数</param>
        /// <param name="parameters">输入参数</param>
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            // res stays null unless a modal window is built and shown; invalid parameters,
            // KLineChart and names without a case all return null.
            bool? res = null;
            BaseWindow window = null;
            BaseUserControl usercontrol = null;
            var canCheckCondition = new List<CodeID>();

            switch (viewName)
            {
                case ViewName.CoverPosition:
                    // CoverPosition needs a PositionSizeEntity as the first parameter; otherwise
                    // no window is created.
                    if (parameters != null && parameters.Length > 0)
                    {
                        if (parameters[0] is PositionSizeEntity)
                        {
                            usercontrol = new CoverPosition(parameters[0] as PositionSizeEntity);
                            window = ClientHelper.CreateBaseWindow(this, usercontrol, 400, 360, true, false, true);
                            if (dicWindow.ContainsKey(ViewName.CoverPosition))
                            {
                                dicWindow[ViewName.CoverPosition] = window;
                            }
                            else
                            {
                                dicWindow.Add(ViewName.CoverPosition, window);
                            }
                        }
                    }

                    break;
                // outParameter becomes the message text; a null outParameter gives an empty
                // message.
                case ViewName.ConfirmDialog:
                    //加载用户控件和弹出窗口
                    window = new ConfirmDialog
                    {
                        Owner = Window.GetWindow(this),
                        ResizeMode = ResizeMode.NoResize,
                        ShowMaximizeButton = false,
                        ShowMinimizeButton = true,
                        Title = Properties.Resources.SystemPrompt,
                        Message = string.Format("{0}", outParameter)
                    };
                    if (dicWindow.ContainsKey(ViewName.ConfirmDialog))
                    {
                        dicWindow[ViewName.ConfirmDialog] = window;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.ConfirmDialog, window);
                    }
                    break;
                case ViewName.ConfirmAdjustPosition:
                    // The first parameter becomes the confirmation view's DataContext as is.
                    if (parameters != null && parameters.Length > 0)
                    {
                        usercontrol = new ConfirmAdjustPosition() { DataContext = parameters[0] };
                        window = ClientHelper.CreateBaseWindow(this, usercontrol, true, false, true);
                        if (dicWindow.ContainsKey(ViewName.ConfirmAdjustPosition))
                        {
                            dicWindow[ViewName.ConfirmAdjustPosition] = window;
                        }
                        else
                        {
                            dicWindow.Add(ViewName.ConfirmAdjustPosition, window);
                        }
                    }
                    break;
                case ViewName.PositionCalculator:
                    // parameters[0] must be a List<CodeID>; the cast is not guarded.
                    canCheckCondition = (List<CodeID>)parameters[0];
                    usercontrol = new PositionCalculator(canCheckCondition);
                    window = ClientHelper.CreateBaseWindow(this, usercontrol, true, false, true);

                    if (dicWindow.ContainsKey(ViewName.PositionCalculator))
                    {
                        dicWindow[ViewName.PositionCalculator] = window;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.PositionCalculator, window);
                    }
                    break;
                case ViewName.TimeSharingChart:
                    // Opens on the first contract of the list in parameters[0].
                    usercontrol = new Common.TimeSharingChart(((List<CodeID>)parameters[0]).FirstOrDefault());
                    window = ClientHelper.CreateBaseWindow(this, usercontrol, true, true, true);

                    if (dicWindow.ContainsKey(ViewName.TimeSharingChart))
                    {
                        dicWindow[ViewName.TimeSharingChart] = window;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.TimeSharingChart, window);
                    }
                    break;
                case ViewName.ShowPositionWizzard:
                    // The wizard lives in the grid's context menu, which stays open here.
                    dgPositionContextMenu.IsOpen = true;
                    // Returns early so the IsOpen = false at the end does not close the menu just
                    // opened.
                    return res;
                case ViewName.KLineChart://单开K线走势
                    // Opens a modeless window; window stays null here, so nothing is shown modally
                    // and null is returned.
                    ShowKLineChartExecute();//相当于打开菜单行情里面的K线
                    break;
                case ViewName.AdjustPosition:
                    usercontrol = new AdjustPosition();
                    window = ClientHelper.CreateBaseWindow(this, usercontrol, true, false, true);

                    if (dicWindow.ContainsKey(ViewName.AdjustPosition))
                    {
                        dicWindow[ViewName.AdjustPosition] = window;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.AdjustPosition, window);
                    }
                    break;
            }

            if (window != null)
            {
                // Blocks until the dialog closes; its result is what the caller receives.
                res = window.ShowDialog();
            }

            // Closes the context menu after every handled name except ShowPositionWizzard, whether
            // or not a dialog was shown.
            dgPositionContextMenu.IsOpen = false;

            return res;
        }
        /// <summary>
        /// 单开窗口
        /// </summary>
        private void ShowKLineChartExecute()
        {
            // Opens only when the selected row is a PositionSizeEntity, using its contract code;
            // the window is not stored in dicWindow, so HideWindows cannot close it.
            if (dgPositionSize.SelectedItem is PositionSizeEntity)
            {
                PositionSizeEntity posSize = dgPositionSize.SelectedItem as PositionSizeEntity;
                var ucQuote =
                    new SELREREX.TradePeak.Views.Common.KlineShareUc(posSize.PositionSizeInfo.codeId);
                BaseWindow win = ClientHelper.CreateBaseWindow(ucQuote, true, true, true);
                win.Show();
            }
        }

        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="viewName">viewName</param>
        public void HideWindows(ViewName viewName)
        {
            BaseWindow window = null;
            // An unknown name closes nothing; the entry is kept after Close.
            if (dicWindow.ContainsKey(viewName))
            {
                window = dicWindow[viewName];
            }

            if (window != null)
            {
                window.Close();
            }

            switch (viewName)
            {
                // MakeOrder is never stored by ShowWindows, so for it only the context menu is
                // closed.
                case ViewName.MakeOrder:
                    dgPositionContextMenu.IsOpen = false;
                    break;
            }
        }

        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            // Reloads capital accounts before showing the popup; the popup is searched by name
            // among the button's parent's children, and nothing opens if it is not found.
            ViewModel.GetCapitalAccount();
            var pop = ControlHelper.FindChild<Popup>((sender as Button).Parent, "popFilerCA");
            if (pop != null)
                pop.IsOpen = true;
        }

        private void btnFilterCN_Click(object sender, RoutedEventArgs e)
        {
            // Same as btnFilter_Click, but for the category list and its popup.
            ViewModel.GetCategoryList();

            var pop = ControlHelper.FindChild<Popup>((sender as Button).Parent, "popFilerCN");
            if (pop != null)
                pop.IsOpen = true;
        }

        public CodeID curCodeId { get; set; }
    }
}
