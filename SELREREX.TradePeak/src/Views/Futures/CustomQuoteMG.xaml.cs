/*
 * Shows one tab per custom quote group from SysGlobals.CustomQuoteList, each holding a
 * FuturesQuotes grid whose view model is registered with the parent ganged view model. A
 * RefreshCustomQuote message tears down every tab and builds them again from the current list.
 */
using System.Windows;
using System.Windows.Controls;
using CppBllWrapper;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// CustomQuoteMG.xaml 的交互逻辑
    /// </summary>
    public partial class CustomQuoteMG :Common.BaseUserControl
    {
        BaseUserControl UcTimeSharingChart;
        BaseUserControl UcKLineChart;

        public ParentGangedViewModel ViewModel
        {
            get { return this.DataContext as ParentGangedViewModel; }
        }

        public CustomQuoteMG()
        {
            this.InitializeComponent();
            this.DataContext = new ParentGangedViewModel(this);
            // Cloned so this instance has its own ModuleItem rather than sharing the constant.
            this.ModuleItemInfo = ModuleItemConstant.GroupCustomQuote.Clone() as ModuleItem;
            LoadCustomQuotes();

            // Registered with the RefreshCustomQuote token, so only messages sent under that token
            // trigger the rebuild.
            Messenger.Default.Register<object>(this, MessageIDs.RefreshCustomQuote, RefreshCustomQuote);
        }

        private void RefreshCustomQuote(object obj)
        {
            // Each old grid's view model is removed from the parent list and cleaned up before the
            // tabs are cleared, so the list holds only live tabs after LoadCustomQuotes adds the
            // new ones.
            foreach (object item in tabControl.Items)
            {
                TabItem ti = item as TabItem;
                FuturesQuotes old = ti == null ? null : ti.Content as FuturesQuotes;
                if (old != null && this.ViewModel != null)
                {
                    this.ViewModel.SubGangedViewModelList.Remove(old.ViewModel);
                }
                if (old != null)
                {
                    old.ViewModel.Cleanup();
                }
            }
            tabControl.Items.Clear();
            LoadCustomQuotes();
        }

        private void LoadCustomQuotes()
        {
            // A null list leaves the tab control empty.
            if (SysGlobals.CustomQuoteList == null) return;
            FuturesQuotes uc;
            TabItem ticontent;
            foreach (CustomQuoteItem cqi in SysGlobals.CustomQuoteList)
            {
                // The group ID selects which custom group the grid shows; the exchange is fixed to
                // Custom.
                uc = new FuturesQuotes(ExchangePlace.Custom, null, cqi.ID);
                if (this.ViewModel != null)
                {
                    this.ViewModel.SubGangedViewModelList.Add(uc.ViewModel);
                }
                ticontent = new TabItem
                {
                    Content = uc
                };
                ticontent.Header = cqi.Title;
                // A resource reference rather than a direct style lookup, so the tab follows any
                // later change to TabItemStyle1.
                ticontent.SetResourceReference(FrameworkElement.StyleProperty, "TabItemStyle1");
                tabControl.Items.Add(ticontent);
            }
        }
    }
}
