/*
 * A WPF user control for the futures trade list. It creates its own TradeListViewModel and passes
 * itself to it as the view. In code it binds two filter list boxes, for capital accounts and
 * categories, to view model collections and commands. It also handles the grid's layout file,
 * resetting its sort, arrow-key horizontal scrolling, and the buttons that open each filter popup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.Utility.Common;
using System.Windows.Interactivity;
using SELREREX.TradePeak.Common;
using EventTrigger = System.Windows.Interactivity.EventTrigger;
namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TradeList.xaml 的交互逻辑
    /// </summary>
    public partial class TradeList : Common.BaseUserControl , IDataList
    {
        /// <summary>
        /// The trade grid's scroll viewer, cached on Loaded. It stays null until then, so
        /// ScrollGridToDataRow skips scrolling if it is called earlier.
        /// </summary>
        private ScrollViewer svDataGrid;
        /// <summary>
        /// Null when DataContext is anything other than a TradeListViewModel.
        /// </summary>
        public TradeListViewModel ViewModel
        {
            get { return this.DataContext as TradeListViewModel; }
        }
        public TradeList()
        {
            this.InitializeComponent();
            // DataContext must be set before SetBinding runs. The bindings there capture the
            // current DataContext as a fixed Source and do not follow later changes to it.
            this.DataContext = new TradeListViewModel(this);
            ModuleItemInfo = ModuleItemConstant.TradeList;
            
            this.Loaded += new RoutedEventHandler(TradeList_Loaded);

            SetBinding();
        }
        void TradeList_Loaded(object sender, RoutedEventArgs e)
        {
            // Fetched here rather than in the constructor, because the scroll viewer belongs to
            // the grid's template, which is in place once the control has loaded.
            svDataGrid = dgTradeList.GetScrollViewer();
            // Column layout is saved as an XML file in the user layout folder, named from the
            // ModuleItemInfo set in the constructor, for example folder\name.xml.
            dgTradeList.ColumnInfoSaveFile = string.Format("{0}\\{1}.xml", SystemConfig.UserLayoutFilePath,CommonHelper.GenericModuleContentName(this.ModuleItemInfo,"")) ;

        }
        /// <summary>
        /// Removes the sort arrow from every column and clears the view's sort descriptions so rows
        /// appear in collection order, then scrolls to the top.
        /// </summary>
        public void ScrollGridToDataRow(object data)
        {
            foreach (var item in this.dgTradeList.Columns)
            {
                item.SortDirection = null;
            }
            this.dgTradeList.Items.SortDescriptions.Clear(); 
            if (null != svDataGrid)
            {
                svDataGrid.ScrollToTop();
            }
        }


        #region Interface IWindowView
        /// <summary>
        /// Each list box gets its items from a view model collection. A SelectionChanged trigger
        /// runs the matching filter command, passing the list box's SelectedItem as the parameter.
        /// </summary>
        private void SetBinding()
        {
            ListBoxTradeCa.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CapitalTradeList") { Source = this.DataContext });
                Binding binding = new Binding("FilterTradeCapitalCmd") { Source = this.DataContext };
                InvokeCommandAction caTriggerActions = new InvokeCommandAction();
                BindingOperations.SetBinding(caTriggerActions, InvokeCommandAction.CommandProperty, binding);
                binding = new Binding("SelectedItem") { Source = ListBoxTradeCa };
                BindingOperations.SetBinding(caTriggerActions, InvokeCommandAction.CommandParameterProperty, binding);
                EventTrigger caTriggerEvent = new EventTrigger("SelectionChanged");
                caTriggerEvent.Actions.Add(caTriggerActions);
                Interaction.GetTriggers(ListBoxTradeCa).Add(caTriggerEvent);

            ListBoxTradeCg.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CategorylTradeList") { Source = this.DataContext });
                Binding binding1 = new Binding("FilterTradeCategoryCmd") { Source = this.DataContext };
                InvokeCommandAction cgTriggerActions = new InvokeCommandAction();
                BindingOperations.SetBinding(cgTriggerActions, InvokeCommandAction.CommandProperty, binding1);
                binding1 = new Binding("SelectedItem") { Source = ListBoxTradeCg };
                BindingOperations.SetBinding(cgTriggerActions, InvokeCommandAction.CommandParameterProperty, binding1);
                EventTrigger cgTriggerEvent = new EventTrigger("SelectionChanged");
                cgTriggerEvent.Actions.Add(cgTriggerActions);
                Interaction.GetTriggers(ListBoxTradeCg).Add(cgTriggerEvent);

        }
        /// <summary>
        /// Always returns null; this control opens no windows of its own.
        /// </summary>
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            return null;
        }
        public void HideWindows(ViewName viewName)
        {
        }
        /// <summary>
        /// Hides the base ZoomWindow and simply forwards to it.
        /// </summary>
        public new void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);
        }
        #endregion

        /// <summary>
        /// A separate, lazily fetched reference used only for keyboard scrolling.
        /// </summary>
        ScrollViewer scrollbar;
        private void dgTradeList_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (null == scrollbar)
            {
                scrollbar = dgTradeList.GetScrollViewer();
            }
            // Each Left or Right press scrolls two lines horizontally and marks the event handled,
            // so the grid does not also move its current cell.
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

        private void btnTradeFilter_Click(object sender, RoutedEventArgs e)
        {
            // Loads the capital accounts into the view model first, so the bound list box is
            // filled before the popup shows.
            this.ViewModel.GetTradeCapitalAccount();
            // The popup is looked up by name under the button's parent. If it is not found,
            // nothing opens.
            Popup pop = ControlHelper.FindChild<Popup>((sender as Button).Parent, "popTradeFilerCA");
            if (pop != null)
                pop.IsOpen = true;
        }

        private void btnTradeFilterCN_Click(object sender, RoutedEventArgs e)
        {
            // Same order for categories: load the category list, then find and open the popup.
            this.ViewModel.GetTradeCategoryList();
            Popup pop = ControlHelper.FindChild<Popup>((sender as Button).Parent, "popTradeFilerCN");
            if (pop != null)
                pop.IsOpen = true;
        }
    }
}
