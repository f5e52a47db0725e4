/*
 * Base page that fills a document pane with quote tabs once the pane is supplied.
 * SetDockablePaneQuotes stores the pane, subscribes to the DockingManager's Loaded event, and
 * builds tabs for the four fixed exchanges, then for the custom quote in
 * SysGlobals.CustomQuoteList. A constructor flag guards each group. CreateQuote wraps a new
 * FuturesQuotes view in a DockableContent that shares the view's DataContext.
 * SetUserControlPaneBinding lets subclasses tie a linked panel and a zoom button to a control's
 * view model.
 */
using AvalonDock;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Views.Futures;
using SELREREX.Utility.Common;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using CppBllWrapper;

namespace SELREREX.TradePeak.Views.Common
{
    public abstract class BaseTradingPage : UserControlCustomPage
    {
        /// <summary>
        /// Null until SetDockablePaneQuotes runs; both loaders return at once while it is null.
        /// </summary>
        protected DocumentPane dpExchQuotes;

        /// <summary>
        /// 是否加载交易所行情
        /// </summary>
        private bool loadExchQuote = true;

        /// <summary>
        /// 是否加载客户端模拟合约行情
        /// </summary>
        private bool loadCustomQuote = true;

        public BaseTradingPage() : base()
        {
        }

        /// <summary>
        /// The flags take effect only if set here, because LoadQuotes reads them when
        /// SetDockablePaneQuotes runs.
        /// </summary>
        public BaseTradingPage(bool loadExchQuote, bool loadCustomQuote)
            : this()
        {
            this.loadExchQuote = loadExchQuote;
            this.loadCustomQuote = loadCustomQuote;
        }

        /// <summary>
        /// The page's Content must already be a DockingManager, because the event subscription
        /// dereferences it. Each call adds another full set of tabs and another Loaded handler.
        /// </summary>
        public void SetDockablePaneQuotes(DocumentPane dockablePaneQuotes)
        {
            dpExchQuotes = dockablePaneQuotes;

            DockingManager.Loaded += DockingManager_Loaded;

            LoadQuotes();
        }

        private void DockingManager_Loaded(object sender, RoutedEventArgs e)
        {
            DockingHelper.SwitchActivePaneHeaderVisibleWhenPressAlt(DockingManager);
        }

        /// <summary>
        /// 加载
        /// </summary>
        private void LoadQuotes()
        {
            if (loadExchQuote)
                LoadExchQuotes();

            if (loadCustomQuote)
                LoadCustomQuotes();
        }

        /// <summary>
        /// 创建交易所行情
        /// </summary>
        private void LoadExchQuotes()
        {
            if (dpExchQuotes == null)
                return;

            ManagedContent lc = null;

            // The order of the Add calls sets the tab order: CFFEX, SHFE, DCE, CZCE. SSE and SZSE
            // have titles in CreateQuote but get no tab here.
            lc = CreateQuote(ExchangePlace.CFFEX, null);
            dpExchQuotes.Items.Add(lc);
            lc = CreateQuote(ExchangePlace.SHFE, null);
            dpExchQuotes.Items.Add(lc);
            lc = CreateQuote(ExchangePlace.DCE, null);
            dpExchQuotes.Items.Add(lc);
            lc = CreateQuote(ExchangePlace.CZCE, null);
            dpExchQuotes.Items.Add(lc);
        }

        /// <summary>
        /// 创建客户端模拟合约）（比如电力）
        /// </summary>
        private void LoadCustomQuotes()
        {
            if (dpExchQuotes == null) return;

            if (SysGlobals.CustomQuoteList != null)
            {
                ManagedContent lc;
                foreach (CustomQuoteItem customQuote in SysGlobals.CustomQuoteList)
                {
                    // Only items whose ID equals DefaultCustomQuoteID as a string get a tab. Each
                    // duplicate of that ID gets its own tab.
                    if (customQuote.ID == CommonHelper.DefaultCustomQuoteID.ToString())
                    {
                        lc = null;
                        lc = CreateQuote(ExchangePlace.CUSTOM, customQuote);
                        dpExchQuotes.Items.Add(lc);
                    }
                }
            }
        }

        /// <summary>
        /// 生成行情页面 
        /// </summary>
        /// <param name="exch">交易所类型</param>
        /// <returns></returns>
        private ManagedContent CreateQuote(ExchangePlace? exch, CustomQuoteItem customQuote)
        {
            // Returned even when exch is null; in that case it has no view, name or title.
            DockableContent content = new DockableContent() { FloatingWindowSize = new Size(1000, 300) };
            FuturesQuotes fq = null;
            if (exch != null)
            {
                string title = string.Empty;
                // CUSTOM tabs take their quote ID and title from customQuote, which must be
                // non-null on that path. Exchange tabs pass an empty ID.
                if (exch != ExchangePlace.CUSTOM)
                {
                    fq = new FuturesQuotes(exch, null, string.Empty);
                    // An exchange without a case here keeps an empty title.
                    switch (exch)
                    {
                        case ExchangePlace.CFFEX: title = SELREREX.TradePeak.Properties.Resources.CffEx; break;
                        case ExchangePlace.SHFE: title = SELREREX.TradePeak.Properties.Resources.ShFe; break;
                        case ExchangePlace.SSE: title = SELREREX.TradePeak.Properties.Resources.ShSe; break;
                        case ExchangePlace.DCE: title = "大商所"; break;
                        case ExchangePlace.CZCE: title = "郑商所"; break;
                        case ExchangePlace.SZSE: title = "深交所"; break;
                    }
                }
                else
                {
                    fq = new FuturesQuotes(exch, null, customQuote.ID);
                    title = customQuote.Title;
                }

                content.Content = fq;
                content.Name = CommonHelper.GenericModuleContentName(fq.ModuleItemInfo, "");
                content.Title = title;
                CustomTabContent customTab = new CustomTabContent();
                // Sharing the DataContext lets the tab header's custom content bind to the same
                // view model as the quote view.
                content.DataContext = fq.DataContext;
                content.CustomContent = customTab;
            }

            return content;
        }

        /// <summary>
        /// 绑定用户控件的Pane工具条相关对象到对应控件上
        /// </summary>
        /// <param name="uc"></param>
        /// <param name="ggp"></param>
        /// <param name="btnZoom"></param>
        protected void SetUserControlPaneBinding(UserControl uc, GangedGroupPanel ggp, ButtonBase btnZoom)
        {
            // The panel and the button are each skipped on their own when null.
            if (uc == null) return;

            if (ggp != null)
            {
                ggp.DataContext = uc.DataContext;
            }
            if (btnZoom != null)
            {
                // The source is the view model object, not the control, so the button keeps
                // following that object even if the control's DataContext changes later.
                Binding b = new Binding("ZoomWindowCmd") { Source = uc.DataContext };
                btnZoom.SetBinding(ButtonBase.CommandProperty, b);
            }
        }
    }
}
