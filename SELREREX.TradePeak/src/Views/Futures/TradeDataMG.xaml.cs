/*
 * Hosts five list controls declared in the markup and joins them under one parent view model by
 * adding each child's view model to its sub list.
 */
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TradeDataMG.xaml 的交互逻辑
    /// </summary>
    public partial class TradeDataMG : SELREREX.TradePeak.Views.Common.BaseUserControl
    {
        public ParentGangedViewModel ViewModel
        {
            // The "as" cast yields null whenever DataContext is not a ParentGangedViewModel.
            get { return this.DataContext as ParentGangedViewModel; }
        }

        public TradeDataMG()
        {
            // This must run first, because the named child controls used in InitContentControl
            // exist only after it.
            InitializeComponent();

            // This must be set before InitContentControl, because ViewModel reads DataContext and
            // would otherwise be null.
            DataContext = new ParentGangedViewModel(this);
            ModuleItemInfo = ModuleItemConstant.GroupAccount.Clone() as ModuleItem;
            InitContentControl();
        }

        /// <summary>
        /// Registers the children in a fixed order: accounts, trades, positions, orders, then model
        /// trading.
        /// </summary>
        private void InitContentControl()
        {
            ViewModel.SubGangedViewModelList.Add(UcAccountList.ViewModel);
            ViewModel.SubGangedViewModelList.Add(UcTradeList.ViewModel);
            ViewModel.SubGangedViewModelList.Add(UcPositionList.ViewModel);
            ViewModel.SubGangedViewModelList.Add(UcOrderList.ViewModel);
            ViewModel.SubGangedViewModelList.Add(UcModelTradingList.ViewModel);
        }

    }
}
