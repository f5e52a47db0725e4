/*
 * Shows the trade accounts in a grid and opens modal windows for the account the view model picks.
 * The constructor creates an AccountListViewModel that holds this control as its IWindowView. The
 * view model then calls ShowWindows with a view name and an account, and the matching method opens
 * that view in a BaseWindow. Double-clicking a grid row runs the view model's single-account
 * command on the selected item. The select-all checkbox is bound in code to the view model's
 * all-accounts command. Left and right arrow keys scroll the grid sideways, two steps per press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using SELREREX.TradePeak.ViewModels.Account;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Views.Futures;

namespace SELREREX.TradePeak.Views.Account
{
    /// <summary>
    /// AccountList.xaml 的交互逻辑
    /// </summary>
    public partial class AccountList : BaseUserControl, SELREREX.TradePeak.ViewModels.Futures.IDataList, IWindowView
    {
        /// <summary>
        /// Filled on the first arrow key press in DataGrid_PreviewKeyDown and reused after that, so
        /// the scroll viewer is looked up only once.
        /// </summary>
        private ScrollViewer scrollbar;
        /// <summary>
        /// Returns null if DataContext has been replaced by an object that is not an
        /// AccountListViewModel.
        /// </summary>
        public AccountListViewModel ViewModel { get { return DataContext as AccountListViewModel; } }

        public AccountList()
        {
            InitializeComponent();
            // This must run before InitData, because SetLostBinding uses DataContext as its
            // binding source.
            DataContext = new AccountListViewModel(this);
            InitData();
        }

        private void InitData()
        {
            ModuleItemInfo = ModuleItemConstant.AccountList;
            // The column layout file goes under SystemConfig.UserLayoutFilePath, with a name built
            // from ModuleItemInfo. That is why ModuleItemInfo is set on the line above first.
            dgAccountList.ColumnInfoSaveFile = string.Format("{0}\\{1}.xml", SystemConfig.UserLayoutFilePath, CommonHelper.GenericModuleContentName(ModuleItemInfo, ""));
            //设置菜单项处理事件
            dgAccountList.MouseDoubleClick += new MouseButtonEventHandler(DgAccountList_MouseDoubleClick);
            // The binding sets Source to DataContext explicitly, so it relies on the view model
            // already being in place.
            SetLostBinding();
        }
        /// <summary>
        /// 选择交易账号 ，并修改为选择则锁定账号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgAccountList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGrid item = sender as DataGrid;
            if (item == null) { return; }

            // Stops unless CheckIsClickDataGridRow accepts this click, so other double-clicks on
            // the grid do nothing.
            if (!(sender as DataGrid).CheckIsClickDataGridRow(e)) { return ; }
            // The selected row object is passed as the command parameter.
            ViewModel.CheckSingleTradeAccountCmd.Execute(item.SelectedItem);
        }

        private void SetLostBinding()
        {
            Binding binding = new Binding("CheckAllTradeAccountCmd");
            binding.Source = DataContext;
            BindingOperations.SetBinding(cbTradeAccAll, CheckBox.CommandProperty, binding);
        }
        #region IDataList member
        /// <summary>
        /// Has an empty body, so calls to it do not scroll the grid.
        /// </summary>
        public void ScrollGridToDataRow(object data)
        {

        }
        #endregion

        #region IWindowView member
        /// <summary>
        /// Each case casts outParameter with "as", so an object that is not a TradeAccountInfo
        /// arrives as null in the show method. A view name with no case opens nothing.
        /// </summary>
        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            TradeAccountInfo tradeAccountInfo = new TradeAccountInfo();
            switch (viewName)
            {
                case ViewName.BankFuturesTransfer:
                    tradeAccountInfo = outParameter as TradeAccountInfo;
                    ShowBankFWindow(tradeAccountInfo);
                    break;
                case ViewName.PositionList:
                    tradeAccountInfo = outParameter as TradeAccountInfo;
                    ShowPositionList(tradeAccountInfo);
                    break;
                case ViewName.OrderList:
                    TradeAccountInfo orderTradeAccInfo = outParameter as TradeAccountInfo;
                    ShowOrderList(orderTradeAccInfo);
                    break;
                case ViewName.TradeList:
                    TradeAccountInfo TradeTradeAccInfo = outParameter as TradeAccountInfo;
                    ShowTradeList(TradeTradeAccInfo);
                    break;
                case ViewName.TriggerOrderList:
                    TradeAccountInfo TriggerOrderTradeAccInfo = outParameter as TradeAccountInfo;
                    ShowTriggerOrder(TriggerOrderTradeAccInfo);
                    break;
                case ViewName.ModelTradingList:
                    TradeAccountInfo ModelTradeAccountInfo = outParameter as TradeAccountInfo;
                    ShowModelTrading(ModelTradeAccountInfo);
                    break;
            }
            // The dialogs' results are dropped; callers always get null.
            return null;
        }

        public void HideWindows(ViewName viewName)
        {

        }

        /// <summary>
        /// 全屏显示非全屏显示
        /// </summary>
        /// <param name="isFull">是否全屏显示</param>
        public new void ZoomWindow(bool isFull)
        {
            // Declared with "new" and only forwards to the base ZoomWindow, so a call through a
            // BaseUserControl reference reaches the base method directly.
            base.ZoomWindow(isFull);
        }
        #endregion

        /// <summary>
        /// 键盘向左右移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (scrollbar == null)
                scrollbar = dgAccountList.GetScrollViewer();
           
            // Scrolls two steps per press. Setting Handled stops the grid from also treating the
            // arrow as cell navigation.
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

        /// <summary>
        /// 显示资金账户备注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void commentBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
           
        }
        /// <summary>
        /// 隐藏资金账户备注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void commentBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox commentBox = sender as TextBox;
            // Puts the box back to read-only when it loses focus. The cast assumes the sender is a
            // TextBox.
            commentBox.IsReadOnly = true;
        }

        private void TextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox Temp = sender as TextBox;
            if (Temp == null)
            {
                return;
            }
            if (Temp.IsEnabled == true)
            {
                // Selects all the text when the box becomes enabled, so typing replaces the old
                // value.
                Temp.SelectAll();
            }
        }

        public void ShowBankFWindow(TradeAccountInfo tradeAccountInfo)
        {
            // This dialog gets the account through its constructor; the other dialogs below set
            // ChoseTradeAccountInfo on their view model instead.
            BankFuturesTransfer BPFutures = new BankFuturesTransfer(tradeAccountInfo);
            // The window is 840 by 500. ShowDialog blocks here until the transfer window closes.
            BaseWindow Win = ClientHelper.CreateBaseWindow(this, BPFutures, 840, 500, true, false, true);
            Win.ShowDialog();
        }

        public void ShowPositionList(TradeAccountInfo tradeAccountInfo)
        {
            Futures.PositionList positionListVM = new Futures.PositionList();
            // The account is set before the window is created, so the list already has it when
            // first shown.
            positionListVM.ViewModel.ChoseTradeAccountInfo = tradeAccountInfo;
            BaseWindow posList = ClientHelper.CreateBaseWindow(this, positionListVM, 830, 500, true, true, true);
            posList.ShowDialog();
        }

        public void ShowOrderList(TradeAccountInfo tradeAccountInfo)
        {
            Futures.OrderList orderList = new Futures.OrderList();
            orderList.ViewModel.ChoseTradeAccountInfo = tradeAccountInfo;
            // The order, trade, trigger-order and model-trading windows all use 1000 by 500; the
            // position list uses 830 by 500.
            BaseWindow ordList = ClientHelper.CreateBaseWindow(this, orderList, 1000, 500, true, true, true);
            ordList.ShowDialog();
        }

        public void ShowTradeList(TradeAccountInfo tradeAccountInfo )
        {
            Futures.TradeList tradeList = new Futures.TradeList();
            tradeList.ViewModel.ChoseTradeAccountInfo = tradeAccountInfo;
            BaseWindow ordList = ClientHelper.CreateBaseWindow(this, tradeList, 1000, 500, true, true, true);
            ordList.ShowDialog();
        }

        public void ShowTriggerOrder(TradeAccountInfo tradeAccountInfo)
        {
            Futures.TriggerOrderList triggerOrderList = new Futures.TriggerOrderList();
            triggerOrderList.ViewModel.ChoseTradeAccountInfo = tradeAccountInfo;
            BaseWindow ordList = ClientHelper.CreateBaseWindow(this, triggerOrderList, 1000, 500, true, true, true);
            ordList.ShowDialog();
        }

        public void ShowModelTrading(TradeAccountInfo tradeAccountInfo)
        {
            ModelTradingList modelTradingList = new ModelTradingList();
            modelTradingList.ViewModel.ChoseTradeAccountInfo = tradeAccountInfo;
            BaseWindow ordList = ClientHelper.CreateBaseWindow(this, modelTradingList, 1000, 500, true, true, true);
            ordList.ShowDialog();
        }
    }
}
