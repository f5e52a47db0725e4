/*
 * Builds a docking page with an exchange quotes pane, a time-sharing chart and a K-line chart,
 * each chart bound to its pane and zoom button. Loading of chart data is deferred: once the
 * docking manager loads, each managed content gets a Loaded handler that assigns the chart's
 * ModuleItemInfo and then initialises its data. AdjustUserControlSize finds the first content that
 * holds a PlaceOrder and sets its nearest restored resizing panel to 220 wide.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AvalonDock;
using CppBllWrapper;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.Views.Futures;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TapeReadingPage.xaml 的交互逻辑
    /// </summary>
    public partial class TapeReadingPage : BaseTradingPage
    {
        BaseUserControl UcTimeSharingChart;
        BaseUserControl UcKLineChart;

        #region 构造函数

        public TapeReadingPage()
            : base(false, true)
        {
            this.InitializeComponent();

            //构建左侧交易所行情视图的容器面板
            this.SetDockablePaneQuotes(this.dpExchQuotes);

            //构建时间图表面板
            UcTimeSharingChart = new KlineShareUc(default(CodeID), false, false);
            // Only the second flag differs from the time-sharing chart, and MC_Loaded tells the
            // two apart through isKLineChart.
            UcKLineChart = new KlineShareUc(default(CodeID),true,false);
            this.dcTimeSharingChart.Content = UcTimeSharingChart;
            this.dcKLineChart.Content = UcKLineChart;

            this.SetUserControlPaneBinding();

            // Removing before adding keeps the page at a single subscription.
            this.DockingManager.Loaded -= DockingManager_Loaded;
            this.DockingManager.Loaded += DockingManager_Loaded;
        }

       

        private void DockingManager_Loaded(object sender, RoutedEventArgs e)
        {
            List<ManagedContent> mcList = new List<ManagedContent>();
            DockingHelper.GetAllManagedContent(this.DockingManager, ref mcList);
            foreach (ManagedContent mc in mcList)
            {
                // Same remove-then-add pattern per content; each Loaded event, even a repeated
                // one, runs InitKLineData again.
                mc.Loaded -= MC_Loaded;
                mc.Loaded += MC_Loaded;
            }
        }

        private void MC_Loaded(object sender, RoutedEventArgs e)
        {
            ManagedContent mc = sender as ManagedContent;
            KlineShareUc ks = mc.Content as KlineShareUc;

            // Contents other than the two charts are ignored.
            if (ks == null) return;
            if (ks.isKLineChart)
            {
                ks.ModuleItemInfo = ModuleItemConstant.KlineShareUc.Clone() as ModuleItem;
            }
            else
            {
                ks.ModuleItemInfo = ModuleItemConstant.TimeSharingChartUc.Clone() as ModuleItem;
            }

            // Runs after ModuleItemInfo is set, so the chart starts with its module info in place.
            ks.InitKLineData();
        }

        private void SetUserControlPaneBinding()
        {
            // Ties each chart to its own pane and zoom button.
            this.SetUserControlPaneBinding(this.UcTimeSharingChart, this.ggpTimeSharingChart, this.btnZoomTimeSharingChart);
            this.SetUserControlPaneBinding(this.UcKLineChart, this.ggpKLineChart, this.btnZoomKLineChart);
        }
        #endregion

        /// <summary>
        /// 调整左侧报单面板的宽度
        /// </summary>
        public override void AdjustUserControlSize()
        {
            Window parentWindow = Window.GetWindow(this);
            // Does nothing until the page sits in a window and has a docking manager.
            if (parentWindow == null || this.DockingManager == null) return;

            //手动调整左下角报单组的宽度
            ManagedContent placeOrderContent = null;
            List<ManagedContent> mcList = new List<ManagedContent>();
            DockingHelper.GetAllManagedContent(this.DockingManager, ref mcList);
            foreach (ManagedContent mc in mcList)
            {
                // Only the first content holding a PlaceOrder is resized.
                if (mc.Content is PlaceOrder)
                {
                    placeOrderContent = mc;
                    break;
                }
            }
            if (placeOrderContent == null) return;
            double newWidth = 220;

            //确定该内容所在的最近的ResizingPanel及其宽度
            ResizingPanel pane = DockingHelper.GetRestoredResizingPanelByContent(this.DockingManager, placeOrderContent);
            if (pane != null)
            {
                // Sets the width on the panel found for the restored layout, not on the content
                // itself.
                ResizingPanel.SetResizeWidth(pane, new GridLength(newWidth));
            }
        }
    }
}
