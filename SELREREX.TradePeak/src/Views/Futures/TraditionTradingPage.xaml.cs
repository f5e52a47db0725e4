/*
 * Trading page that sets up its quotes pane and links each list or order-entry control to its pane
 * and zoom button. When asked, it also resizes the docking panels that hold the two order-entry
 * controls. Panel width is 650 when assistant settings are shown and 340 otherwise. The binding
 * helpers are inherited from BaseTradingPage and run once in the constructor, after
 * InitializeComponent has created the named elements.
 */
using System.Windows;

using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TraditionTradingPage.xaml 的交互逻辑
    /// </summary>
    public partial class TraditionTradingPage : BaseTradingPage
    {
        public TraditionTradingPage()
        {
            InitializeComponent();
            SetDockablePaneQuotes(dpExchQuotes);
            // Must follow InitializeComponent, because every argument passed here is an element
            // created from the XAML.
            SetUserControlPaneBinding();
        }

        private void SetUserControlPaneBinding()
        {
            SetUserControlPaneBinding(UcPositionList, ggpPositionList, btnZoomPositionList);
            SetUserControlPaneBinding(UcAccountList, ggpTradeAccList, btnZoomTradeAccList);
            SetUserControlPaneBinding(UcOrderList, ggpOrderList, btnZoomOrderList);
            SetUserControlPaneBinding(UcTradeList, ggpTradeList, btnZoomTradeList);
            SetUserControlPaneBinding(UcTriggerOrderList, ggpTriggerOrderList, btnZoomTriggerOrderList);
            SetUserControlPaneBinding(UcTradeAssistant, ggpTradeAssistant, btnZoomTradeAssistant);
            // The two order-entry controls are bound to their panes with a null zoom button, so
            // neither has one of its own.
            SetUserControlPaneBinding(UcQuickPlaceOrder, ggpQuickPlaceOrder, null);
            SetUserControlPaneBinding(UcTriggerPlaceOrder, ggpTriggerPlaceOrder, null);
        }

        public override void AdjustUserControlSize()
        {
            var mainWindow = Window.GetWindow(this);
            // Does nothing until the page is inside a window and the docking manager exists, so
            // calling it early is harmless.
            if (mainWindow == null || DockingManager == null) return;
            var width = 340;
            var quickPlaceOrder = DockingHelper.GetRestoredResizingPanelByContent(DockingManager, dcQuickPlaceOrder);
            var triggerPlaceOrder = DockingHelper.GetRestoredResizingPanelByContent(DockingManager, dcTriggerPlaceOrder);
            // If both order-entry contents sit in the same restored resizing panel, one width must
            // suit both. If either shows assistant settings the panel gets 650. For example, quick
            // false and trigger true gives 650.
            if (quickPlaceOrder != null && quickPlaceOrder == triggerPlaceOrder)
            {
                width = UcQuickPlaceOrder.ViewModel.ShowAssistantSetting || UcTriggerPlaceOrder.ViewModel.ShowAssistantSetting ? 650 : 340;
                AvalonDock.ResizingPanel.SetResizeWidth(quickPlaceOrder, new GridLength(width));
            }
            else
            {
                // With separate panels, each one is sized only from its own control's setting. A
                // panel that cannot be found is left alone.
                if (quickPlaceOrder != null)
                {
                    width = UcQuickPlaceOrder.ViewModel.ShowAssistantSetting ? 650 : 340;
                    AvalonDock.ResizingPanel.SetResizeWidth(quickPlaceOrder, new GridLength(width));
                }
                if (triggerPlaceOrder != null)
                {
                    width = UcTriggerPlaceOrder.ViewModel.ShowAssistantSetting ? 650 : 340;
                    AvalonDock.ResizingPanel.SetResizeWidth(triggerPlaceOrder, new GridLength(width));
                }
            }
        }
    }
}
