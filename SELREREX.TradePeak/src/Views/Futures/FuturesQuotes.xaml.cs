/*
 * Shows a live quote grid of TickDeepLevelEntity rows, either for one exchange or, when the
 * exchange is ExchangePlace.ALL, for a custom quote list chosen by ID. The constructor builds the
 * view model, then InitData sets the title, module info and layout file, adds context-menu entries
 * and hooks grid events, in that order. As the view the view model calls back into, ShowWindows
 * opens dialogs by ViewName and records them for HideWindows. Header sorting, drag-and-drop, "top"
 * and AddToCustomQuote all reorder rows; afterwards they pass the new order to
 * ViewModel.UpdateSortIndex, and the custom-list paths write it to SystemConfig.CustomQuoteFile.
 */
using CppBllWrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Controls;
using System.Text;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Models;
using System.Collections;
using Tb.ControlExt.DataGridExt.Classes;
using System.Threading.Tasks;
using Tb.ControlExt;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// FuturesQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class FuturesQuotes : BaseUserControl, IFuturesQuotesView, IDataList
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        public FuturesQuotesViewModel ViewModel { get { return viewModel; } }

        public CodeID curCodeId { get; set; }

        /// <summary>
        /// 字段
        /// </summary>
        private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

        /// <summary>
        /// Null or ExchangePlace.ALL selects custom-list behaviour in several places: the title
        /// lookup, the default sort key and whether drag-and-drop is enabled.
        /// </summary>
        private ExchangePlace? CurExchangePlace = ExchangePlace.ALL;

        /// <summary>
        /// Row under the last mouse press, as set by DataGridQuote_PreviewMouseButtonDown; the
        /// payload handed to DoDragDrop.
        /// </summary>
        private object dragItem;

        /// <summary>
        /// Set only when the left button goes down on a row and cleared on left button up, so a
        /// drag cannot start from a header or empty area.
        /// </summary>
        private bool isDraging = false;

        /// <summary>
        /// Grid row index of the last press, written as a side effect of GetClickedItem; dg_Drop
        /// reads it as the source row, and -1 means no row.
        /// </summary>
        private int prevRowIndex = -1;

        /// <summary>
        /// Cached on first key press because the grid's ScrollViewer exists only after the template
        /// is applied.
        /// </summary>
        private ScrollViewer scrollbar;

        private FuturesQuotesViewModel viewModel;

        public FuturesQuotes(ExchangePlace? exch, CategoryEntity category, string customQuoteID)
        {
            // InitializeComponent must run first because the view model takes poWizard.ViewModel
            // from a named XAML element.
            InitializeComponent();

            // The view model is created before InitData, since InitViewModelData binds menu
            // commands from it and adds entries to its QuoteMenus.
            viewModel = new FuturesQuotesViewModel(this, exch, category, customQuoteID, poWizard.ViewModel);
            this.DataContext = viewModel;

            InitData(exch, category, customQuoteID);
        }

        private void InitData(ExchangePlace? exch, CategoryEntity category, string customQuoteID)
        {
            CurExchangePlace = exch;

            // These field names get no show/hide entry in the column menu built by
            // InitViewModelData, so those columns stay visible.
            dgQuote.ExcludedColumnsFromColumnChooser.AddRange(new List<string>() { "序号", "合约编码", "商品名", "最新价" });

            // A null exchange also differs from ALL, so it takes this branch as well.
            if (ExchangePlace.ALL != CurExchangePlace)
            {
                dgQuote.IsManualCfg = true;
            }
            // SetTitle must run before SetModuleItemInfo, which copies Title into the custom
            // module item; SetModuleItemInfo must in turn set ColumnInfoSaveFile before
            // InitViewModelData reads it.
            SetTitle(exch, customQuoteID);
            SetModuleItemInfo(exch, category, customQuoteID);
            InitViewModelData();
            // AttachEvent receives the raw exchange so drag-and-drop is enabled only for the ALL
            // case.
            AttachEvent(exch);
        }

        private void SetModuleItemInfo(ExchangePlace? exch, CategoryEntity category, string customQuoteID)
        {
            ModuleItem tmpModuleItem = null;

            // ALL and null match no case below, so both fall through to the QuoteCustom branch.
            if (exch != null)
            {
                switch ((ExchangePlace)exch)
                {
                    case ExchangePlace.CffEx:
                        tmpModuleItem = ModuleItemConstant.QuoteZJS;
                        break;
                    case ExchangePlace.ShfE:
                        tmpModuleItem = ModuleItemConstant.QuoteSQS;
                        break;
                    case ExchangePlace.DalianEx:
                        tmpModuleItem = ModuleItemConstant.QuoteDSS;
                        break;
                    case ExchangePlace.ZhengzhouEx:
                        tmpModuleItem = ModuleItemConstant.QuoteZSS;
                        break;
                    case ExchangePlace.ShanghaiSec:
                        tmpModuleItem = ModuleItemConstant.QuoteSJS;
                        break;
                    case ExchangePlace.ShenzhenSec:
                        tmpModuleItem = ModuleItemConstant.QuoteShenJS;
                        break;
                }
            }

            if (tmpModuleItem != null)
            {
                // The constant is cloned so that setting Parameters and the title below does not
                // change the shared ModuleItemConstant instance.
                ModuleItemInfo = (ModuleItem)tmpModuleItem.Clone();
            }
            else
            {
                ModuleItemInfo = (ModuleItem)ModuleItemConstant.QuoteCustom.Clone();
                // Title is the custom list's title found by SetTitle; it may remain unset if no
                // list matched.
                ModuleItemInfo.ModuleTitle = Title; //交易报价传入题头
            }
            // The constructor arguments are stored so the module can be rebuilt with the same
            // exchange, category and list ID.
            ModuleItemInfo.Parameters = new Object[] { exch, category, customQuoteID };

            // The per-module layout file name comes from the module item, so each exchange and
            // each custom list keeps its own column layout.
            dgQuote.ColumnInfoSaveFile = string.Format("{0}\\{1}.xml", SystemConfig.UserLayoutFilePath, CommonHelper.GenericModuleContentName(ModuleItemInfo));
        }

        /// <summary>
        /// 设置控件Title
        /// </summary>
        /// <param name="exch"></param>
        /// <param name="customQuoteID"></param>
        private void SetTitle(ExchangePlace? exch, string customQuoteID)
        {
            // A null exchange leaves Title unchanged.
            if (exch == null)
            {
                return;
            }

            if ((ExchangePlace)exch != ExchangePlace.ALL)
            {
                switch ((ExchangePlace)exch)
                {
                    case ExchangePlace.CffEx:
                        Title = SELREREX.TradePeak.Properties.Resources.CffEx;
                        break;
                    case ExchangePlace.ShfE:
                        Title = SELREREX.TradePeak.Properties.Resources.ShFe;
                        break;
                    case ExchangePlace.ShanghaiSec:
                        Title = SELREREX.TradePeak.Properties.Resources.ShSe;
                        break;
                    case ExchangePlace.DalianEx:
                        Title = "大商所";
                        break;
                    case ExchangePlace.ZhengzhouEx:
                        Title = "郑商所";
                        break;
                    case ExchangePlace.ShenzhenSec:
                        Title = "深交所";
                        break;
                    default:
                        break;
                }
            }
            else   //自定义报价表
            {
                // In the custom-list branch the title is the Title of the first CustomQuoteItem
                // whose ID equals customQuoteID; if nothing matches, Title stays unchanged.
                if (SysGlobals.CustomQuoteList == null) return;

                foreach (CustomQuoteItem item in SysGlobals.CustomQuoteList)
                {
                    if (item.ID != customQuoteID) continue;

                    Title = item.Title;
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the "显示列" submenu plus export and pop-out entries and adds them to the shared
        /// QuoteMenus. Each submenu item's Text is the column's field name, which ShowWindows later
        /// uses to find the column.
        /// </summary>
        private void InitViewModelData()
        {
            //预加载右键菜单

            //***********选择列开始************
            List<ColumnInformation> columnsList = Serializer.XmlDeserializerFromFile<List<ColumnInformation>>(this.dgQuote.ColumnInfoSaveFile);

            MenuItemEntity showHideColmiw = new MenuItemEntity() { Text = "显示列", };

            string fieldGuid = string.Empty;
            foreach (DataGridColumn col in dgQuote.Columns)
            {
                fieldGuid = ColInfoAttach.GetField(col);
                if (this.dgQuote.ExcludedColumnsFromColumnChooser != null && this.dgQuote.ExcludedColumnsFromColumnChooser.Contains(fieldGuid))
                {
                    continue;
                }
                //菜单--增加显示/隐藏列菜单

                //判断xml配置文件是否存在，存在则读取
                ColumnInformation ci = new ColumnInformation() { IsVisible = true };
                // A column missing from the saved layout, or any column when no file was read,
                // defaults to visible, so its menu item starts checked.
                if (columnsList != null)
                {
                    var obj = columnsList.Where(ci2 => ci2.ColViName == fieldGuid);
                    if (obj != null && obj.Count() > 0)
                    {
                        ci = obj.FirstOrDefault();
                    }
                }
                MenuItemEntity mie = new MenuItemEntity()
                {
                    Text = fieldGuid,
                    IsCheckable = true,
                    IsChecked = ci.IsVisible,
                    ClickCommand = viewModel.ColumnShowCmd,
                    CmdParams = fieldGuid,
                };
                showHideColmiw.SubMenuItems.Add(mie);
            }
            // ShowWindows finds this menu by its exact Text, so both strings must stay the same.
            viewModel.PlaceOrderWizardVM.QuoteMenus.Add(showHideColmiw);

            //***********选择列结束************


            MenuItemEntity exportDataList = new MenuItemEntity()
            {
                Text = "导出",
                ClickCommand = viewModel.ExportCSVFileCmd,
                CmdParams = dgQuote,
            };
            viewModel.PlaceOrderWizardVM.QuoteMenus.Add(exportDataList);

            MenuItemEntity addWindowTap = new MenuItemEntity()
            {
                Text = "弹出窗口",
                ClickCommand = viewModel.ZoomWindowCmd
            };
            viewModel.PlaceOrderWizardVM.QuoteMenus.Add(addWindowTap);
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="outParameter"></param>
        /// <param name="parameters"></param>
        public bool? ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
        {
            //模式窗口
            bool? dialogResult = null;

            //用户视图
            BaseUserControl uc = null;

            //窗体
            BaseWindow bw = null;

            //合约列表
            List<CodeID> codeList = new List<CodeID>();

            // Dialog cases create a BaseWindow and show it modally below. Chart, sort and "top"
            // cases act directly and leave bw null, so they return null.
            switch (viewName)
            {
                case ViewName.None:
                    if (parameters.Count() <= 0) return null;

                    // Sent after a column menu item is toggled: the sub-item with the same Text is
                    // found and its IsChecked decides Visible or Collapsed.
                    if (parameters[0] is MenuItemEntity)
                    {
                        var mieCol = parameters[0] as MenuItemEntity;
                        var ssp = viewModel.PlaceOrderWizardVM.QuoteMenus.FirstOrDefault(it => it.Text == "显示列");
                        if (ssp != null)
                        {
                            var c = ssp.SubMenuItems.FirstOrDefault(itsub => itsub.Text == mieCol.Text);
                            this.dgQuote.ShowColumn(mieCol.Text, c.IsChecked ? Visibility.Visible : Visibility.Collapsed);
                        }
                    }
                    break;
                case ViewName.CustomQuotes:
                    uc = new CustomQuotes();
                    bw = ClientHelper.CreateBaseWindow(this, uc, 500, 480, true, false, true);
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.ConfirmDialog:
                    codeList = parameters[0] as List<CodeID>;
                    // The message is outParameter followed by the comma-joined codes and "?". For
                    // example, prefix "X" with codes a and b gives "Xa,b?".
                    bw = new ConfirmDialog()
                    {
                        Owner = Window.GetWindow(this),
                        Title = SELREREX.TradePeak.Properties.Resources.SystemPrompt,
                        Message = string.Format("{0}" + GetCodeStr(codeList) + "?", outParameter)
                    };
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.PositionList:
                    codeList = parameters[0] as List<CodeID>;
                    uc = new PositionList();
                    (uc as PositionList).ViewModel.ChoseCodeList = codeList;
                    bw = ClientHelper.CreateBaseWindow(this, uc, 1000, 480, true, true, true);
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.PositionCalculator:
                    codeList = parameters[0] as List<CodeID>;
                    uc = new PositionCalculator(codeList);
                    bw = ClientHelper.CreateBaseWindow(this, uc, true, false, true);
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.KLineChart:
                    ShowKLineChart(); //K线
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.TimeSharingChart:
                    ShowKLineChart(false);//分时
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.ClearSort:
                    dgQuote.Items.SortDescriptions.Clear();
                    foreach (DataGridColumn col in dgQuote.Columns)
                    {
                        col.SortDirection = null;
                    }
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.SaveSort:
                    // The displayed order is handed to UpdateSortIndex with true and saved to the
                    // custom list file before the grid returns to its default sort.
                    ViewModel.UpdateSortIndex(dgQuote.Items.Cast<TickDeepLevelEntity>(), true);
                    SerializerCustomQuote(dgQuote.Items);
                    RestoreDefaultSort();
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.RestoreSort:
                    RestoreDefaultSort();
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                case ViewName.TopItem:
                    //置顶;
                    if (dgQuote.SelectedItems != null && dgQuote.SelectedItems.Count > 0)
                    {
                        // Selected items are sorted by Index so they keep their relative order
                        // once moved to the top.
                        var selectedItems = dgQuote.SelectedItems.Cast<TickDeepLevelEntity>().ToList();

                        //按照索引顺序排列
                        selectedItems = (from it in selectedItems
                                         orderby it.Index
                                         select it).ToList();
                        TopMulItemToIndex(selectedItems);
                    }
                    dgQuoteContextMenu.IsOpen = false;
                    break;
                default:
                    break;
            }

            // Every view name except None is recorded, even when bw is null, replacing any earlier
            // window under that name; HideWindows then has nothing to close for that name.
            if (viewName != ViewName.None)
            {
                if (this.dicWindow.ContainsKey(viewName))
                {
                    this.dicWindow[viewName] = bw;
                }
                else
                {
                    this.dicWindow.Add(viewName, bw);
                }
            }

            if (bw != null)
            {
                // ShowDialog blocks until the window closes, so the recorded entry still points to
                // that window after it has closed.
                dialogResult = bw.ShowDialog();
            }

            return dialogResult;
        }

        /// <summary>
        /// 隐藏窗口
        /// </summary>
        /// <param name="viewName"></param>
        public void HideWindows(ViewName viewName)
        {
            BaseWindow bw = null;

            // Only the last window recorded for the name is closed. None instead closes the
            // context menu.
            if (this.dicWindow.ContainsKey(viewName))
            {
                bw = this.dicWindow[viewName];
            }

            if (bw != null)
            {
                bw.Close();

            }
            if (viewName == ViewName.None)
            {
                dgQuoteContextMenu.IsOpen = false;
            }
        }

        /// <summary>
        /// 获取合约，拼装成字符串
        /// </summary>
        /// <param name="codeList"></param>
        /// <returns></returns>
        private string GetCodeStr(List<CodeID> codeList)
        {
            string codeStr = string.Empty;

            // Null or empty input gives an empty string; otherwise the codes are joined with
            // commas, for example "a,b".
            if (codeList == null || codeList.Count <= 0) return codeStr;

            var pros = from it in codeList.ToArray()
                       select it.code;

            codeStr = string.Join(",", pros);

            return codeStr;
        }



        /// <summary>
        /// 绑定事件
        /// </summary>
        /// <param name="exch"></param>
        private void AttachEvent(ExchangePlace? exch)
        {
            // The handlers below are added without checking for existing ones, so this method
            // should run once per instance, as InitData does.
            this.Loaded += new System.Windows.RoutedEventHandler(FuturesQuotes_Loaded);
            this.PreviewKeyDown += new KeyEventHandler(FuturesQuotes_PreviewKeyDown);
            dgQuote.PreviewKeyDown += new KeyEventHandler(dgQuote_PreviewKeyDown);
            dgQuote.MouseDoubleClick += new MouseButtonEventHandler(dgQuote_MouseDoubleClick);
            // Right and left presses share DataGridQuote_PreviewMouseButtonDown, so either button
            // selects the clicked tick in the view model.
            dgQuote.PreviewMouseRightButtonDown += new MouseButtonEventHandler(DataGridQuote_PreviewMouseButtonDown);

            dgQuote.PreviewMouseRightButtonUp += new MouseButtonEventHandler(DataGridQuote_PreviewMouseButtonUp);

            dgQuote.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(dragDg_PreviewMouseLeftButtonDown);
            dgQuote.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(dgQuote_PreviewMouseLeftButtonUp);
            dgQuote.PreviewMouseMove += new MouseEventHandler(dgQuote_PreviewMouseMove);

            dgQuote.Sorting += new DataGridSortingEventHandler(dgQuote_Sorting);
            btnRefreshSort.Click += new RoutedEventHandler(btnRefreshSort_Click);

            //自选列表报价开启拖放

            if (ExchangePlace.ALL == exch)
            {
                dgQuote.AllowDrop = true;
                dgQuote.Drop += dg_Drop;
            }
            else
            {
                dgQuote.AllowDrop = false;
                // Removing a handler that was never added does nothing, so this branch leaves no
                // Drop handler in place.
                dgQuote.Drop -= dg_Drop;
            }
        }

        private void btnRefreshSort_Click(object sender, RoutedEventArgs e)
        {
            RefreshSort();
        }
        private void FuturesQuotes_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The default order is SortIndex for custom lists and contract code otherwise. Either way,
        /// the resulting row order is handed to UpdateSortIndex with false.
        /// </summary>
        private void RestoreDefaultSort()
        {
            foreach (DataGridColumn col in dgQuote.Columns)
            {
                col.SortDirection = null;
            }

            if (CurExchangePlace == ExchangePlace.ALL)
            {
                dgQuote.Items.SortDescriptions.Clear();
                var desc = new SortDescription
                {
                    PropertyName = "SortIndex",
                    Direction = ListSortDirection.Ascending
                };
                dgQuote.Items.SortDescriptions.Add(desc);

                dgQuote.Items.Refresh();
            }
            else
            {
                // Non-custom views also reload the saved column layout before sorting by code.
                dgQuote.RestoreColumnInfo(); //恢复列布局
                dgQuote.Items.SortDescriptions.Clear();
                foreach (DataGridColumn col in dgQuote.Columns)
                {
                    col.SortDirection = null;
                }
                var desc = new SortDescription
                {
                    PropertyName = "Tick.codeId.code",
                    Direction = ListSortDirection.Ascending
                };
                dgQuote.Items.SortDescriptions.Add(desc);
            }

            var l = dgQuote.Items.Cast<TickDeepLevelEntity>().ToList();
            ViewModel.UpdateSortIndex(l, false);
        }

        //刷新排序
        private void RefreshSort()
        {
            // The descriptions are copied, cleared and added back so the view sorts again against
            // prices that have changed since the last sort; a plain Refresh follows.
            SortDescriptionCollection sdc = new SortDescriptionCollection();
            foreach (SortDescription des in dgQuote.Items.SortDescriptions)
            {
                sdc.Add(des);
            }

            dgQuote.Items.SortDescriptions.Clear();
            foreach (SortDescription des in sdc)
            {
                this.dgQuote.Items.SortDescriptions.Add(des);
            }
            dgQuote.Items.Refresh();
            // An empty grid skips UpdateSortIndex.
            if (dgQuote.Items.Count > 0)
            {
                var l = dgQuote.Items.Cast<TickDeepLevelEntity>().ToList();
                ViewModel.UpdateSortIndex(l, false);
            }
        }

        //datafrid排序
        void dgQuote_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Replaces the DataGrid's own sort cycle with none → ascending → descending → none.
            // Without Shift, a click replaces all sorts; with Shift, it adds to or removes from a
            // multi-column sort.
            DataGrid dataGrid = sender as DataGrid;
            string path = ClientHelper.GetSortMemberPath(e.Column);
            // Columns with no sort member path are left to the grid's default handling, because
            // e.Handled stays false.
            if (!string.IsNullOrEmpty(path))
            {
                int sortIndex = -1;
                if (e.Column.SortDirection == ListSortDirection.Descending)
                {
                    // A descending column whose description cannot be found is left alone, but the
                    // event is still marked handled.
                    sortIndex = ClientHelper.FindSortDescription(dataGrid.Items.SortDescriptions, path);
                    //找到则取消该列排序
                    if (sortIndex != -1)
                    {
                        e.Column.SortDirection = null;
                        dataGrid.Items.SortDescriptions.RemoveAt(sortIndex);
                        dataGrid.Items.Refresh();

                        // Without Shift, cancelling one column also clears every other sort. For
                        // example, clicking a descending price column with no key held leaves zero
                        // descriptions, so RestoreDefaultSort runs.
                        if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                        {
                            dataGrid.Items.SortDescriptions.Clear();
                            dataGrid.Items.Refresh();
                        }

                        //当取消排序的时候触发恢复默认排序动作
                        if (dataGrid.Items.SortDescriptions.Count == 0)
                        {
                            RestoreDefaultSort();
                        }
                    }
                }
                else
                {
                    ListSortDirection direction = ListSortDirection.Ascending;
                    // A column with no arrow becomes ascending; any other state not handled above
                    // (ascending) becomes descending.
                    if (e.Column.SortDirection == null)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        direction = ListSortDirection.Descending;
                    }
                    e.Column.SortDirection = direction;
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                    {
                        dataGrid.Items.SortDescriptions.Clear();
                    }

                    // Removing the old entry for this path before appending keeps one description
                    // per column and makes this column the last sort key in a Shift multi-sort.
                    sortIndex = ClientHelper.FindSortDescription(dataGrid.Items.SortDescriptions, path);
                    //如果找到则移除先前的排序
                    if (sortIndex != -1)
                    {
                        dataGrid.Items.SortDescriptions.RemoveAt(sortIndex);
                    }
                    dataGrid.Items.SortDescriptions.Add(new SortDescription(path, direction));
                    dataGrid.Items.Refresh();
                }
                //排序完成后保留Index
                if (dataGrid.Items.Count > 0)
                {
                    var l = dataGrid.Items.Cast<TickDeepLevelEntity>().ToList();
                    ViewModel.UpdateSortIndex(l, false);
                }
                // Marking the event handled stops the DataGrid from applying its own sort on top
                // of this one.
                e.Handled = true;
            }
        }

        private void dgQuote_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isDraging = false;
        }

        private void dgQuote_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only with the left button alone held, after a left press on a row.
            if (e.LeftButton != MouseButtonState.Pressed || !isDraging || e.MiddleButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed) return;

            if (!dgQuote.AllowDrop || dragItem == null) return;

            // Shift must be held, so plain left-drags still select rows as usual.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift) return;

            //利用拖动完成表格上下移动排序功能
            DragDropEffects de = DragDropEffects.Move;

            // DoDragDrop blocks until the drop finishes; dg_Drop performs the reorder, and the
            // dragged item is reselected only if a drop was accepted.
            if (DragDrop.DoDragDrop(dgQuote, dragItem, de) != DragDropEffects.None)
            {
                dgQuote.SelectedItem = dragItem;
            }
        }

        /// <summary>
        /// Returns the data item under the mouse, or null when the click is not on a row. Before
        /// the null check it also writes the row index into prevRowIndex, which dg_Drop reads as
        /// the drag source.
        /// </summary>
        private object GetClickedItem(object sender, MouseButtonEventArgs e)
        {
            DataGrid dgClicked = sender as DataGrid;
            if (!ClientUtils.CheckIsClickDataGridRow(dgClicked, e)) return null;

            prevRowIndex = ControlHelper.GetDataGridItemCurrentRowIndex(dgClicked, e.GetPosition);
            if (dgClicked == null || prevRowIndex < 0)
                return null;
            return dgClicked.Items[prevRowIndex];
        }

        private void DataGridQuote_PreviewMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Shared by left and right presses: it records the row for dragging, selects its tick
            // in the view model and closes any open context menu.
            dragItem = GetClickedItem(sender, e);

            if (dragItem == null) return;


            ViewModel.SelecTickCmdExecute(dragItem as TickDeepLevelEntity);

            dgQuoteContextMenu.IsOpen = false;
        }

        private void DataGridQuote_PreviewMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The press logic runs again on release so the view model selection and prevRowIndex
            // match the row under the cursor.
            DataGridQuote_PreviewMouseButtonDown(sender, e);

            DataGrid dgClicked = sender as DataGrid;

            if (dgClicked == null) return;

            var clickedItem = GetClickedItem(sender, e);

            if (clickedItem != null && dgClicked.SelectedItems != null)
            {
                bool isSelected = false;
                foreach (var item in dgClicked.SelectedItems)
                {
                    if (item == clickedItem)
                    {
                        isSelected = true;
                        break;
                    }
                }
                // Right-clicking a row already in a multi-selection keeps that selection, so
                // context-menu actions apply to every selected row; any other row replaces the
                // selection.
                if (!isSelected)
                {
                    dgClicked.SelectedItem = clickedItem;
                }
            }

            if (!ClientUtils.CheckIsClickDataGridRow(dgClicked, e)) return;

            if (e.ChangedButton == MouseButton.Right && e.ClickCount == 1)
            {
                // Custom-list menu entries are reloaded before each opening. Setting IsOpen to
                // false and then true reopens a menu that is already open.
                ViewModel.LoadCustomQuoteMIE(ViewModel.PlaceOrderWizardVM.QuoteMenus);
                dgQuoteContextMenu.IsOpen = false;
                dgQuoteContextMenu.IsOpen = true;
            }
        }

        private void dragDg_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ClientUtils.CheckIsClickDataGridRow(dgQuote, e))
            {
                // The press is still passed on to the shared handler below, even when it is not on
                // a row.
                isDraging = true;
            }

            DataGridQuote_PreviewMouseButtonDown(sender, e);
        }

        private void dg_Drop(object sender, DragEventArgs e)
        {
            // Source is the pressed row and target is the row under the drop point. Dropping
            // outside rows or onto the same row does nothing.
            if (prevRowIndex < 0) return;
            DataGrid dgClicked = sender as DataGrid;

            int pos = ControlHelper.GetDataGridItemCurrentRowIndex(dgClicked, e.GetPosition);
            if (pos < 0) return;

            if (pos == prevRowIndex) return;
            TickDeepLevelEntity selectedItem = dgQuote.Items.GetItemAt(prevRowIndex) as TickDeepLevelEntity;
            TickDeepLevelEntity targetItem = dgQuote.Items.GetItemAt(pos) as TickDeepLevelEntity;

            // Relies on each row's Index being its row position plus one. The dragged item takes
            // the target's Index, and rows in between shift by one toward the gap it leaves.
            int targetIndex = targetItem.Index;
            int selectedIndex = selectedItem.Index;

            if (prevRowIndex > pos)//向上拖动
            {
                // Example: Indexes 1–5, drag row 3 (Index 4) onto row 1 (Index 2). For i = 2 and
                // 3, rows 1 and 2 get Indexes 3 and 4, and the dragged item gets 2.
                for (int i = Math.Min(targetIndex, selectedIndex); i < Math.Max(targetIndex, selectedIndex); i++)
                {
                    TickDeepLevelEntity tmpTarget = dgQuote.Items[i - 1] as TickDeepLevelEntity;
                    tmpTarget.Index = i + 1;
                }
                selectedItem.Index = targetIndex;
            }
            else//向下拖动
            {
                // Example: drag row 1 (Index 2) onto row 3 (Index 4). For i = 2 and 3, rows 2 and
                // 3 get Indexes 2 and 3, and the dragged item gets 4.
                for (int i = Math.Min(targetIndex, selectedIndex); i < Math.Max(targetIndex, selectedIndex); i++)
                {
                    TickDeepLevelEntity tmpTarget = dgQuote.Items[i] as TickDeepLevelEntity;
                    tmpTarget.Index = i;
                }
                selectedItem.Index = targetIndex;

            }

            // New Index values do not move rows until the view is sorted again by Index, which
            // this call does before saving.
            OrderByIndexAndSaveToFile();
        }

        /// <summary>
        /// Makes Index the only sort key and clears column arrows so no header looks sorted. It
        /// then passes the new order to UpdateSortIndex with true and saves it to the custom list
        /// file.
        /// </summary>
        private void OrderByIndexAndSaveToFile()
        {
            dgQuote.Items.SortDescriptions.Clear();
            var desc = new SortDescription
            {
                PropertyName = "Index",
                Direction = ListSortDirection.Ascending
            };
            dgQuote.Items.SortDescriptions.Add(desc);

            dgQuote.Items.Refresh();

            foreach (DataGridColumn col in dgQuote.Columns)
            {
                col.SortDirection = null;
            }

            //保存自定义报价顺序
            ViewModel.UpdateSortIndex(dgQuote.Items.Cast<TickDeepLevelEntity>(), true);

            SerializerCustomQuote(dgQuote.Items);
        }


        /// <summary>
        /// 序列化自定义报价
        /// </summary>
        /// <param name="list"></param>
        private void SerializerCustomQuote(IEnumerable list)
        {
            //只有有自定义报表的ID才能排序
            if (ViewModel.SelectedCategory != null) return;

            // Nothing is written when a category is selected or no custom list has the view
            // model's CustomQuoteID.
            var fitCustomQuote = SysGlobals.CustomQuoteList.Where(item => item.ID == ViewModel.CustomQuoteID).FirstOrDefault();
            if (fitCustomQuote == null) return;
            if (fitCustomQuote.CodeList == null) fitCustomQuote.CodeList = new List<ContractPropertyEntity>();

            // The list's codes are replaced, not merged, with codes in the order of the given
            // items; items that are not TickDeepLevelEntity are skipped.
            fitCustomQuote.CodeList.Clear();
            foreach (var item in list)
            {
                TickDeepLevelEntity tickItem = item as TickDeepLevelEntity;
                if (tickItem == null) continue;

                var entity = new ContractPropertyEntity();
                entity.ContractProperty.codeId = tickItem.Tick.codeId;
                fitCustomQuote.CodeList.Add(entity);
            }
            // The whole CustomQuoteList is rewritten to the file, so any other lists changed in
            // memory are saved too.
            Serializer.XmlSerializerToFile<List<CustomQuoteItem>>(SysGlobals.CustomQuoteList, SystemConfig.CustomQuoteFile, Encoding.Unicode);
        }


        /// <summary>
        /// 置顶
        /// </summary>
        /// <param name="items"></param>
        /// <param name="index"></param>
        private void TopMulItemToIndex(List<TickDeepLevelEntity> items, int index = 0)
        {
            // Gives the chosen items Indexes from index+1 upward in list order, then renumbers the
            // other rows from grid row index onward after them. Rows before index keep their
            // Index.
            if (items == null || items.Count <= 0) return;

            // Example: five rows, top rows 2 and 4, index 0. The items get 1 and 2, and rows 0, 1
            // and 3 get 3, 4 and 5.
            var objIndex = index + 1;
            var othersIndex = objIndex + items.Count;
            for (int i = index; i < dgQuote.Items.Count; i++)
            {
                TickDeepLevelEntity tmp = dgQuote.Items[i] as TickDeepLevelEntity;
                if (tmp == null) continue;

                if (items.Contains(tmp)) continue;

                tmp.Index = othersIndex++;
            }

            items.ForEach(it => it.Index = objIndex++);

            OrderByIndexAndSaveToFile();
        }

        /// <summary>
        /// 鼠标双击弹出K线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgQuote_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid == null) return;

            if (!ClientUtils.CheckIsClickDataGridRow(sender as DataGrid, e)) return;

            // Only a single selected row opens a chart; double-clicking inside a multi-selection
            // just marks the event handled.
            if (dataGrid.SelectedItems != null && dataGrid.SelectedItems.Count == 1)
            {
                ShowKLineChart();
            }
            e.Handled = true;
        }

        /// <summary>
        /// 报价表快捷键处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FuturesQuotes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Z adds the selection to a custom list only in exchange views. In a custom-list
            // view Ctrl+Z matches this branch but does nothing, so the later branches are skipped.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && Keyboard.IsKeyDown(Key.Z))
            {
                if (string.IsNullOrEmpty(ViewModel.CustomQuoteID))
                {
                    ViewModel.MenuAddCQClickCmd.Execute(null);
                    e.Handled = true;
                    return;
                }
            }
            else if (e.Key == Key.Delete)
            {
                // Delete removes rows only in a custom-list view, then returns focus to the
                // content so key input keeps working.
                if (!string.IsNullOrEmpty(ViewModel.CustomQuoteID))
                {
                    ViewModel.MenuItemDeleteCmd.Execute(null);
                    SetFocusableContent();
                    e.Handled = true;
                    return;
                }
            }
            else if (!dgQuoteContextMenu.IsOpen)
            {
                // Other keys open the keyboard wizard unless the context menu is open; the
                // wizard's result decides whether the key is consumed.
                e.Handled = ClientHelper.ShowKeyboardWizard(this, e.Key);
            }
        }

        /// <summary>
        /// 报价表左右滚动及回车弹出K线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgQuote_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Runs after the control's own PreviewKeyDown because preview events tunnel from the
            // outer element inward. If that handler set Handled, this one is not called.
            if (scrollbar == null)
            {
                scrollbar = ControlHelper.GetScrollViewer(dgQuote);
            }

            if (e.Key == Key.Right)
            {
                // Each left or right press scrolls two columns sideways instead of moving the
                // selected cell.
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
            else if (e.Key == Key.Return)
            {
                ShowKLineChart(); //K线 Enter键
                e.Handled = true;
            }
            // Runs for every key, including those just handled above; only Escape has an effect
            // there.
            Quote_QuickPanel(e);
        }
        /// <summary>
        /// 报价快捷键
        /// </summary>
        /// <param name="e"></param>
        private void Quote_QuickPanel(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape only closes an open context menu and leaves the event unhandled.
                if (dgQuoteContextMenu.IsOpen)
                {
                    dgQuoteContextMenu.IsOpen = false;
                    return;
                }
            }
        }

        /// <summary>
        /// 弹出K线或分时图
        /// </summary>
        /// <param name="isDefaultK">为True默认K线,false默认分时</param>
        private void ShowKLineChart(bool isDefaultK = true)
        {
            // Does nothing when no row is selected. The chart window is non-modal and is not
            // recorded in dicWindow, so HideWindows cannot close it.
            if (dgQuote.SelectedItem is TickDeepLevelEntity)
            {
                TickDeepLevelEntity tde = dgQuote.SelectedItem as TickDeepLevelEntity;
                KlineShareUc klineCtrl = new KlineShareUc(tde.Tick.codeId, isDefaultK);
                BaseWindow baseWindow = ClientHelper.CreateBaseWindow(klineCtrl, true, true, true);
                baseWindow.Show();
            }
        }

        /// <summary>
        /// 滚动定位指定项
        /// </summary>
        /// <param name="data"></param>
        public void ScrollGridToDataRow(object data)
        {
            if (data == null) return;

            // The scroll is queued on the UI dispatcher, so it runs after the current UI work and
            // the method may be called from any thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                dgQuote.ScrollIntoView(data);
            }));
        }

        /// <summary>
        /// 弹出、恢复窗口
        /// </summary>
        /// <param name="isFull"></param>
        public override void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);//直接父类

            // The sort refresh is queued on the dispatcher rather than run inline, so it happens
            // after the zoom has been processed.
            Task.Run(() =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                 {
                     RefreshSort();
                 }));
            });
        }

        /// <summary>
        /// 将合约添加到自定义报价
        /// </summary>
        /// <param name="codeIdList">需要添加的合约列表 </param>
        /// <param name="refCodeId"> 在哪个合约后添加</param>
        public void AddToCustomQuote(List<CodeID> codeIdList, CodeID refCodeId)
        {
            int insertIndex = 0;

            // Inserts the new rows right after the row whose code equals refCodeId.code. Later
            // rows move down by the number of new codes, again relying on Index being row position
            // plus one.
            List<TickDeepLevelEntity> items = dgQuote.Items.Cast<TickDeepLevelEntity>().ToList();
            var reItems = items.Where(item => item.ContractProperty.ContractProperty.codeId.code == refCodeId.code);
            if (reItems != null && reItems.Count() > 0)
            {
                TickDeepLevelEntity reItem = reItems.FirstOrDefault();
                insertIndex = reItem.Index;
                // Example: Indexes 1–4, reference row has Index 2, two codes added. Rows at
                // positions 2 and 3 become 5 and 6, and the new items get 3 and 4.
                for (int k = insertIndex; k < items.Count; k++)
                {
                    items[k].Index += codeIdList.Count;
                }
            }

            // If no row matches refCodeId, insertIndex stays 0, so the new items get Index 1
            // upward and existing rows are not shifted.
            for (int i = 0; i < codeIdList.Count; i++)
            {
                var updateItem = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(codeIdList[i].code);
                updateItem.Index = insertIndex + i + 1;
                ViewModel.TickDeepLevelList.Add(updateItem);
            }

            // Sorting by Index puts the new rows in place and saves the custom list; focus then
            // returns to the content.
            OrderByIndexAndSaveToFile();

            SetFocusableContent();
        }
    }
}
