/*
 * Standard trading page. After loading its XAML, it registers the quotes pane with the base page.
 * It then links six embedded controls (positions, accounts, orders, trades, model trading and
 * order entry) to their containers and zoom buttons. AdjustUserControlSize sets the order-entry
 * pane's restored width.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using AvalonDock;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Views.Account;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// StandardTradingPage.xaml 的交互逻辑
    /// </summary>
    public partial class StandardTradingPage : BaseTradingPage
    {
        public StandardTradingPage()
        {
            InitializeComponent();
            SetDockablePaneQuotes(dpExchQuotes);
            SetUserControlPaneBinding();
        }

        private void SetUserControlPaneBinding()
        {
            SetUserControlPaneBinding(UcPositionList, ggpPositionList, btnZoomPositionList);
            SetUserControlPaneBinding(UcAccountList, ggpTradeAccList, btnZoomTradeAccList);
            SetUserControlPaneBinding(UcOrderList, ggpOrderList, btnZoomOrderList);
            SetUserControlPaneBinding(UcTradeList, ggpTradeList, btnZoomTradeList);
            SetUserControlPaneBinding(UcModelTradingList, ggpModelTradingList, btnModelTradingList);
            SetUserControlPaneBinding(UcPlaceOrder, ggpPlaceOrder, btnZoomPlaceOrder);
        }
        public override void AdjustUserControlSize()
        {
            var window = Window.GetWindow(this);
            // Returns without effect until the page sits in a window and a docking manager exists,
            // so an early call is harmless.
            if (window == null || DockingManager == null)
            {
                return;
            }

            // Fixed width in device-independent units, applied to the panel that holds the
            // place-order content.
            const double width = 220;
            var dockableContent = dcPlaceOrder;
            var resizingPanel =
                DockingHelper.GetRestoredResizingPanelByContent(DockingManager, dockableContent);
            // Null when the content has no restored resizing panel, and the width is then left
            // unchanged.
            if (resizingPanel != null)
            {
                ResizingPanel.SetResizeWidth(resizingPanel, new GridLength(width));
            }
        }
    }
}
