/*
 * Code-behind for a futures order list view. The constructor creates the view model with a
 * reference to this view, then wires the filter list boxes and the cancel-all button to view model
 * commands in code. ShowWindows opens modal dialogs chosen by ViewName and remembers each one in a
 * dictionary, so HideWindows can later close it by the same name. Grid events cancel a
 * double-clicked order, scroll sideways on arrow keys, and open filter popups after refreshing
 * their lists.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using CppBllWrapper;
using Tb.ControlExt;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak;
using SELREREX.TradePeak.Views;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility;
using SELREREX.Utility.Common;
using Binding = System.Windows.Data.Binding;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using ListBox = System.Windows.Controls.ListBox;
using MenuItem = System.Windows.Controls.MenuItem;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using SELREREX.TradePeak.Views.Futures;


namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// Interaction logic for OrderList.xaml
    /// </summary>
    public partial class OrderList : BaseUserControl, IDataList
    {

        #region 属性和变量
        /// <summary>
        /// Set in the Loaded handler, so it stays null until the control is loaded;
        /// ScrollGridToDataRow checks for that.
        /// </summary>
        private ScrollViewer svDataGrid;
        /// <summary>
        /// Fetched lazily on the first key press in the grid, apart from svDataGrid.
        /// </summary>
        private ScrollViewer scrollbar;

        public OrderListViewModel ViewModel
        {
            get { return DataContext as OrderListViewModel; }
        }

        /// <summary>
        /// Holds the latest window shown for each view name; a new show replaces the entry, and no
        /// shown code removes one.
        /// </summary>
        private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

        #endregion 属性和变量

        #region 构造方法
        public OrderList()
        {
            InitializeComponent();

            // DataContext must be set before SetBinding, because every binding there captures the
            // current DataContext as its explicit Source; a later DataContext replacement would
            // not reach those bindings.
            this.DataContext = new OrderListViewModel(this);

            ModuleItemInfo = ModuleItemConstant.OrderList;

            Loaded += OrderList_Loaded;

            SetBinding();
        }

        void OrderList_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid's scroll viewer comes from its template, which is only available once the
            // control is loaded.
            svDataGrid = ControlHelper.GetScrollViewer(dgOrderList);

            // The layout file is the user layout folder plus a name generated from the module
            // info, e.g. folder\name.xml.
            dgOrderList.ColumnInfoSaveFile = string.Format("{0}\\{1}.xml", SystemConfig.UserLayoutFilePath, CommonHelper.GenericModuleContentName(ModuleItemInfo));
        }

        private void SetBinding()
        {
            #region 资金账号

            ListBoxOrderCa.SetBinding(ListBox.ItemsSourceProperty, new Binding("CapitalOrderList") { Source = DataContext });

            // The next steps build in code what an Interaction.Triggers block would declare in
            // XAML: a SelectionChanged trigger that runs FilterOrderCapitalCmd with the list box's
            // current SelectedItem as parameter.
            var bindcommand = new Binding() { Path = new PropertyPath("FilterOrderCapitalCmd"), Source = DataContext };

            var actionCommand = new System.Windows.Interactivity.InvokeCommandAction();
            System.Windows.Data.BindingOperations.SetBinding(actionCommand, System.Windows.Interactivity.InvokeCommandAction.CommandProperty, bindcommand);

            var bindActionParameter = new Binding() { Source = ListBoxOrderCa, Path = new PropertyPath("SelectedItem") };
            System.Windows.Data.BindingOperations.SetBinding(actionCommand, System.Windows.Interactivity.InvokeCommandAction.CommandParameterProperty, bindActionParameter);

            var eventTigger = new System.Windows.Interactivity.EventTrigger("SelectionChanged");
            eventTigger.Actions.Add(actionCommand);
            System.Windows.Interactivity.Interaction.GetTriggers(ListBoxOrderCa).Add(eventTigger);

            #endregion 资金账号

            # region 子账号
            // Same trigger pattern as above, for the second filter list and
            // FilterOrderCategoryCmd.
            ListBoxOrderCg.SetBinding(ListBox.ItemsSourceProperty, new Binding("CategorylOrderList") { Source = DataContext });

            bindcommand = new Binding() { Path = new PropertyPath("FilterOrderCategoryCmd"), Source = DataContext };

            actionCommand = new System.Windows.Interactivity.InvokeCommandAction();
            System.Windows.Data.BindingOperations.SetBinding(actionCommand, System.Windows.Interactivity.InvokeCommandAction.CommandProperty, bindcommand);

            bindActionParameter = new Binding() { Source = ListBoxOrderCg, Path = new PropertyPath("SelectedItem") };
            System.Windows.Data.BindingOperations.SetBinding(actionCommand, System.Windows.Interactivity.InvokeCommandAction.CommandParameterProperty, bindActionParameter);

            eventTigger = new System.Windows.Interactivity.EventTrigger("SelectionChanged");
            eventTigger.Actions.Add(actionCommand);
            System.Windows.Interactivity.Interaction.GetTriggers(ListBoxOrderCg).Add(eventTigger);
            #endregion 子账号

            #region 撤销全部挂单
            btnCancelAll.SetBinding(Button.CommandProperty, new Binding("CancelAllOrderCmd") { Source = DataContext });
            #endregion 撤销全部挂单
        }
        #endregion 构造方法

        #region 实现接口
        #region IWindowViewSupport接口实现
        /// <summary>
        /// 弹窗查询
        /// </summary>
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            bool? result = null;
            BaseWindow ui = null;
            BaseUserControl uc = null;
            // 1.弹出窗口
            switch (viewName)
            {
                // 对话框
                case ViewName.ConfirmDialog:
                    // The message is outParameter formatted as text; a null outParameter gives an
                    // empty message.
                    ui = new ConfirmDialog()
                    {
                        Owner = Window.GetWindow(this),
                        ResizeMode = ResizeMode.NoResize,
                        ShowMaximizeButton = false,
                        ShowMinimizeButton = true,
                        Title = Properties.Resources.SystemPrompt,
                        Message = string.Format("{0}", outParameter),
                    };

                    // Either branch leaves the new dialog as the dictionary entry, the same effect
                    // as the indexer assignment used for CancelAllOrder.
                    if (dicWindow.ContainsKey(ViewName.ConfirmDialog))
                    {
                        dicWindow[ViewName.ConfirmDialog] = ui;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.ConfirmDialog, ui);
                    }
                    break;
                case ViewName.CancelAllOrder:
                    uc = new CancelAllOrder();

                    // The cancel-all content is hosted in a window built around this control.
                    ui = ClientHelper.CreateBaseWindow(this, uc, isBottonSetLoc: true);
                    ui.ResizeMode = ResizeMode.NoResize;

                    dicWindow[ViewName.CancelAllOrder] = ui;
                    break;
            }

            // Any other view name leaves ui null, so nothing is shown and null is returned.
            if (ui != null)
            {
                // ShowDialog blocks until the window closes and returns its DialogResult.
                result = ui.ShowDialog();
            }
            return result;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void HideWindows(ViewName viewName)
        {
            BaseWindow window = null;

            // A name that was never shown is a no-op.
            if (dicWindow.ContainsKey(viewName))
            {
                window = dicWindow[viewName];
            }
            if (window != null)
            {
                window.Close();
            }
        }
        #endregion IWindowViewSupport接口实现

        #region IDataListSupport接口实现
        /// <summary>
        /// 滚动列表至指定数据行
        /// </summary>
        /// <param name="data">数据</param>
        public void ScrollGridToDataRow(object data)
        {
            // Sort arrows and sort descriptions are cleared first, so rows return to the
            // underlying collection's order before the grid is scrolled to the top.
            foreach (DataGridColumn dc in dgOrderList.Columns)
            {
                dc.SortDirection = null;
            }
            dgOrderList.Items.SortDescriptions.Clear();

            if (svDataGrid != null)
            {
                svDataGrid.ScrollToTop();
            }
        }
        #endregion IDataListSupport接口实现
        #endregion 实现接口

        #region 事件
        private void DataGridOrders_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var dg = sender as DataGrid;
            // Only a DataGrid sender is handled.
            if (dg == null)
                return;

            //检查是否为DataGrid数据行
            if (!ClientUtils.CheckIsClickDataGridRow(sender as DataGrid, e))
                return;

            //多选之后不做操作
            if (dg.SelectedItems != null && dg.SelectedItems.Count == 1)
                ViewModel.CancelOrderCmd.Execute(dg.SelectedItem);
        }
        #endregion

        #region 公共方法


        /// <summary>
        /// Hides the base member with new and forwards to it, so callers holding an OrderList
        /// reference reach the base behaviour.
        /// </summary>
        public new void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);
        }

        #endregion 公共方法

        private void dgOrderList_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (scrollbar == null)
            {
                scrollbar = ControlHelper.GetScrollViewer(dgOrderList);
            }

            // Each arrow press scrolls two line steps; marking the event handled keeps the
            // DataGrid from also moving cell focus.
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
        private void btnOrderFilter_Click(object sender, RoutedEventArgs e)
        {
            // The account list is refreshed before the popup opens so it shows current entries.
            ViewModel.GetOrderCapitalAccount();
            // The popup is looked up by name among the children of the button's parent; if none is
            // found, nothing opens.
            var Pos = ControlHelper.FindChild<Popup>((sender as Button).Parent, "popOrderFilerCA");
            if (Pos != null)
            {
                Pos.IsOpen = true;
            }
        }

        private void btnOrderFilterCN_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as the account filter, for the category list and its popup.
            ViewModel.GetOrderCategoryList();
            var Pos = ControlHelper.FindChild<Popup>((sender as Button).Parent, "popOraderFilerCN");
            if (Pos != null)
            {
                Pos.IsOpen = true;
            }
        }

    }
}
