/*
 * Hosts a candlestick price chart and a volume chart that are bound to a KLineChartViewModel built
 * from one CodeID. Init wires focus handling, mouse tracking and keyboard shortcuts, and it builds
 * the right-click menu. It also puts both charts' modifier groups in one mouse event group so that
 * crosshair and zoom act on both together. The arrow keys pan, zoom or step the crosshair one
 * candle at a time by sending synthetic mouse moves to the price chart's modifier. The menu
 * entries open dialogs for order placement, K-line data, commodity settings, position sizing and
 * open positions, and the custom-quote submenu is rebuilt from SysGlobals.CustomQuoteList each
 * time the menu opens.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Utility.Mouse;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using CppBllWrapper;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Common;
using SELREREX.TradePeak.Views.Futures;
using SELREREX.TradePeak.Views.Settings;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// KLineChart.xaml 的交互逻辑
    /// </summary>
    public partial class KLineChart : BaseUserControl
    {
        /// <summary>
        /// Set through SetKLineUID and null until then. It is passed to the commodity settings
        /// dialog, and to ViewModel.InitData when that dialog is accepted.
        /// </summary>
        private string kLineUid;
        /// <summary>
        /// Order-placement window, created on first use by ShowPlaceOrder and reused on later
        /// calls.
        /// </summary>
        private BaseWindow plcWindow;

        public KLineChart(CodeID codeID)
        {
            this.InitializeComponent();
            viewModel = new KLineChartViewModel(codeID);
            this.DataContext = viewModel;
            // Init runs after InitializeComponent because it uses elements declared in XAML, such
            // as conTextMenu, priceChartMG and volumeChartMG.
            this.Init();
        }

        public void SetKLineUID(string kLineUid)
        {
            this.kLineUid = kLineUid;
        }

        private KLineChartViewModel viewModel;
        public KLineChartViewModel ViewModel
        {
            get { return viewModel; }
        }

        private void Init()
        {
            conTextMenu.Opened += new RoutedEventHandler(conTextMenu_Opened);
            // The control is made focusable only while a button is down, so that a click gives it
            // keyboard focus and PreviewKeyDown receives the arrow keys. Focusable is reset on
            // mouse up.
            this.PreviewMouseDown += (param0, param1) =>
            {
                this.Focusable = true;
                this.Focus();
            };
            this.PreviewMouseUp += (param0, param1) =>
            {
                this.Focusable = false;
            };
            this.MouseMove += (param0, param1) =>
            {
                // Stored in priceChart coordinates, because MoveCrosshairCursor starts stepping
                // from this point and hit-tests against that chart.
                this.CurMousePoint = Mouse.GetPosition(priceChart);
            };
            this.PreviewKeyDown += KLineChart_PreviewKeyDown;
            // One random group name for both charts makes SciChart's MouseManager share mouse
            // events between the price and volume modifiers.
            Guid guid = Guid.NewGuid();
            MouseManager.SetMouseEventGroup(priceChartMG, guid.ToString());
            MouseManager.SetMouseEventGroup(volumeChartMG, guid.ToString());
            this.LoadMenuItem();
        }

        private void conTextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Refreshing on every open lets custom-quote groups that were added or removed since
            // the last open show up.
            this.LoadCustomQuoteMenuItem();
        }

        private void LoadMenuItem()
        {
            // Clearing first keeps a repeated call from duplicating the fixed entries.
            conTextMenu.Items.Clear();
            MenuItem miPlaceOrder = new MenuItem() { Header = "下单板" };
            miPlaceOrder.Click += new RoutedEventHandler(this.ShowPlaceOrder);
            MenuItem miKLineData = new MenuItem() { Header = "K线数据" };
            miKLineData.Click += new RoutedEventHandler(this.ShowKLineData_Click);

            MenuItem miCommoditySetting = new MenuItem() { Header = "商品属性" };
            miCommoditySetting.Click += new RoutedEventHandler(this.MenuItemCommoditySetting_Click);
            MenuItem miCalculator = new MenuItem() { Header = "头寸计算" };
            miCalculator.Click += new RoutedEventHandler(this.Calculator_Click);
            MenuItem miQueryPosition = new MenuItem() { Header = "显示持仓" };
            miQueryPosition.Click += new RoutedEventHandler(this.QueryPosition_Click);
            conTextMenu.Items.Add(miPlaceOrder);
            conTextMenu.Items.Add(miKLineData);
            conTextMenu.Items.Add(miCommoditySetting);
            conTextMenu.Items.Add(miCalculator);
            conTextMenu.Items.Add(miQueryPosition);

            this.LoadCustomQuoteMenuItem();
        }

        private void LoadCustomQuoteMenuItem()
        {
            // With no groups, no custom-quote entry is added, and an entry that already exists
            // keeps its previous subitems.
            if (SysGlobals.CustomQuoteList == null || SysGlobals.CustomQuoteList.Count <= 0)
            {
                return;
            }

            MenuItem miCustomQuote = null;
            // The parent entry is looked up by header so that repeated opens reuse it instead of
            // appending another one.
            foreach (object item in conTextMenu.Items)
            {
                MenuItem itemMenu = item as MenuItem;
                if (itemMenu != null && itemMenu.Header == "添加到自选行情")
                {
                    miCustomQuote = itemMenu;
                    break;
                }
            }

            if (miCustomQuote == null)
            {
                miCustomQuote = new MenuItem() { Header = "添加到自选行情" };
                miCustomQuote.Click += new RoutedEventHandler(this.AddCustomQuoteClick);
                conTextMenu.Items.Add(miCustomQuote);
            }

            // Subitems are rebuilt from scratch, and each one carries its group in Tag for
            // mie_Click to read.
            miCustomQuote.Items.Clear();
            foreach (Models.CustomQuoteItem customGroup in SysGlobals.CustomQuoteList)
            {
                MenuItem mie = new MenuItem() { Header = customGroup.Title, Tag = customGroup };
                mie.Click += new RoutedEventHandler(this.mie_Click);
                miCustomQuote.Items.Add(mie);
            }
        }

        private void mie_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mie = sender as MenuItem;
            if (mie == null && !(mie.Tag is Models.CustomQuoteItem))
            {
                return;
            }

            // Only the chart's current CodeID is added, to the group whose ID comes from the
            // clicked item's Tag.
            List<CodeID> codeIdList = new List<CodeID>();
            codeIdList.Add(this.ViewModel.CurCodeID);
            Models.CustomQuoteItem customQuoteItem = mie.Tag as Models.CustomQuoteItem;
            CommonHelper.AddToCustomQuoteGroup(customQuoteItem.ID, codeIdList);
        }

        public void KLineChart_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl together with Left or Right pans the visible range, and plain Up and Down zoom,
            // all bounded by MinStep and MaxStep (1 and 5). Plain Left and Right step the
            // crosshair instead.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && Keyboard.IsKeyDown(Key.Left))
            {
                this.ViewModel.LeftMoveVisibleRange(this.MinStep, this.MaxStep);
            }
            else if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && Keyboard.IsKeyDown(Key.Right))
            {
                this.ViewModel.RightMoveVisibleRange(this.MinStep, this.MaxStep);
            }
            else if (e.Key == Key.Up)
            {
                this.ViewModel.ZoomInChart(this.MinStep, this.MaxStep);
            }
            else if (e.Key == Key.Down)
            {
                this.ViewModel.ZoomOutChart(this.MinStep, this.MaxStep);
            }
            else if (e.Key == Key.Left)
            {
                this.MoveCrosshairCursor(Key.Left, 1);
            }
            else if (e.Key == Key.Right)
            {
                this.MoveCrosshairCursor(Key.Right, 1);
            }
            else
            {
                // Every other key opens the keyboard wizard with that key.
                ClientHelper.ShowKeyboardWizard(this, e.Key);
            }

            // Every key is marked handled, including those passed to the wizard, so later routed
            // handlers that skip handled events never see it.
            e.Handled = true;
        }

        private Point CurMousePoint = new Point(0, 0);
        /// <summary>
        /// Step bounds passed to the view model's pan and zoom methods.
        /// </summary>
        private int MaxStep = 5;
        private int MinStep = 1;

        private void SciChart_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click toggles the crosshair modifier on and off.
            this.ViewModel.EnableCursorModifier = !this.ViewModel.EnableCursorModifier;
        }

        private void priceChart_PrevieMouseMove(object sender, MouseEventArgs e)
        {
            this.CalcTooltipData();
        }

        /// <summary>
        /// Time of the candle the crosshair was last stepped onto. Stepping continues until a
        /// candle with a different time is hit.
        /// </summary>
        DateTime? lastT = null;
        /// <summary>
        /// Reused args that carry the stepped point to priceCm.OnModifierMouseMove.
        /// </summary>
        ModifierMouseArgs mmArgs = new ModifierMouseArgs();
        private void MoveCrosshairCursor(Key direct, int step)
        {
            if (direct == Key.Left)
            {
                // At the left edge, and when the visible range does not start at 0, the view pans
                // one bar first. The right edge works the same way while Max is at most
                // MaxTickCount.
                if (this.CurMousePoint.X <= 0 && this.ViewModel.XVisibleRange.Min >= 1)
                {
                    this.ViewModel.LeftMoveVisibleRange(1, 1);
                }
            }
            else if (direct == Key.Right)
            {
                if (this.CurMousePoint.X >= this.priceCdt.ActualWidth && this.ViewModel.XVisibleRange.Max <= this.ViewModel.MaxTickCount)
                {
                    this.ViewModel.RightMoveVisibleRange(1, 1);
                }
            }

            DateTime curTime = DateTime.Now;
            // Only the first series is used, as a candlestick series. Any other series type
            // returns without moving the crosshair.
            IRenderableSeries series = this.ViewModel.ChartSeries[0] as FastCandlestickRenderableSeries;
            if (series == null)
            {
                return;
            }

            mmArgs.IsMaster = true;
            // Moves one pixel per pass and hit-tests each pixel. It stops at the first vertical
            // hit whose candle time differs from lastT, or at the first hit of any kind while
            // lastT is null. Example: with ActualWidth 500 and X at 500, Right gives curX 501,
            // which is out of range, so the method returns without redrawing.
            while (true)
            {
                double curX = this.CurMousePoint.X;
                curX += (direct == Key.Left ? -1 : 1);
                if (curX < 0 || curX > this.priceCdt.ActualWidth)
                {
                    return;
                }

                this.CurMousePoint.X = curX;
                this.mmArgs.MousePoint = this.CurMousePoint;
                var hitTest = series.VerticalSliceHitTest(this.CurMousePoint, true);
                if (!hitTest.IsEmpty())
                {
                    if (hitTest.IsVerticalHit)
                    {
                        var seriesInfo = series.GetSeriesInfo(hitTest);
                        // If parsing fails, curTime becomes DateTime.MinValue, which is then
                        // compared with lastT like any other time.
                        DateTime.TryParse(seriesInfo.FormattedXValue, out curTime);
                        if (this.lastT == null || !this.lastT.Equals(curTime))
                        {
                            break;
                        }
                    }
                }
            }
            // Records the new candle, then replays the stepped point as a mouse move so the
            // crosshair redraws there, and finally refreshes the tooltip from the modifier's new
            // series data.
            this.lastT = curTime;
            this.priceCm.OnModifierMouseMove(this.mmArgs);
            this.CalcTooltipData();
        }

        private TooltipObject tooltipObject = new TooltipObject();
        private void CalcTooltipData()
        {
            // The tooltip is updated only when the first series info has a DateTime X value, and
            // otherwise it stays unchanged.
            if (this.priceCm.SeriesData.SeriesInfo.Count > 0 && this.priceCm.SeriesData.SeriesInfo[0].XValue is DateTime)
            {
                this.ViewModel.CalcTooltipData((DateTime)this.priceCm.SeriesData.SeriesInfo[0].XValue);
            }
        }

        private void MenuItemCommoditySetting_Click(object sender, RoutedEventArgs e)
        {
            CommoditySettings view = new CommoditySettings(this.ViewModel.TickEntity, this.kLineUid);
            BaseWindow dialog = ClientHelper.CreateBaseWindow(this, view, true, false, true);
            // Data is reloaded with kLineUid only when the dialog returns true.
            if (dialog.ShowDialog() == true)
            {
                this.ViewModel.InitData(this.kLineUid);
            }
        }

        private void ShowKLineData_Click(object sender, RoutedEventArgs e)
        {
            ShowKLineData kLineShow = new ShowKLineData(this.ViewModel.lastKline, this.ViewModel.TickEntity, this.ViewModel.TimeType);
            // The data window's view model is kept on the chart view model under ShowKLineDataVM.
            this.ViewModel.ShowKLineDataVM = kLineShow.ViewModel;
            BaseWindow BaseWindow = ClientHelper.CreateBaseWindow(this, kLineShow, true, false, true);
            if (BaseWindow != null)
            {
                BaseWindow.Show();
                BaseWindow.Width = 900;
            }
        }

        private void ShowPlaceOrder(object sender, RoutedEventArgs e)
        {
            // Created once. The handler below closes it when the window hosting this chart closes,
            // so it does not outlive the chart.
            if (this.plcWindow == null)
            {
                PlaceOrder placeOrder = new PlaceOrder();
                this.plcWindow = ClientHelper.CreateBaseWindow(this, placeOrder, 260, 310, true, false, true);
                this.plcWindow.IsHideWindow = true;
                Window currentWindow = Window.GetWindow(this);
                if (currentWindow != null)
                {
                    currentWindow.Closed += (param0, param1) =>
                    {
                        if (this.plcWindow != null)
                        {
                            this.plcWindow.Close();
                        }
                    };
                }
            }

            this.plcWindow.Show();
            // Places the window's top-left corner at the mouse's screen position and restores it
            // if minimized. The current code is sent afterwards.
            Point mousePosition = Mouse.GetPosition(this);
            mousePosition = this.PointToScreen(mousePosition);
            this.plcWindow.Left = mousePosition.X;
            this.plcWindow.Top = mousePosition.Y;
            this.plcWindow.WindowState = WindowState.Normal;
            this.ViewModel.SendCodeId();
        }

        private void AddCustomQuoteClick(object sender, RoutedEventArgs e)
        {
        }

        private void Calculator_Click(object sender, RoutedEventArgs e)
        {
            List<CodeID> codeIDList = new List<CodeID>();
            // Uses the contract code taken from the current tick entity.
            codeIDList.Add(this.ViewModel.TickEntity.ContractProperty.ContractProperty.codeId);
            if (codeIDList.Count < 1)
            {
                return;
            }

            PositionCalculator calc = new PositionCalculator(codeIDList);
            BaseWindow win = ClientHelper.CreateBaseWindow(this, calc, true, false, true);
            win.ShowDialog();
        }

        private void QueryPosition_Click(object sender, RoutedEventArgs e)
        {
            List<CodeID> codeIDList = new List<CodeID>();
            codeIDList.Add(this.ViewModel.TickEntity.ContractProperty.ContractProperty.codeId);
            // Returns without opening the position list when the contract code is null or empty.
            if (string.IsNullOrEmpty(this.ViewModel.TickEntity.ContractProperty.ContractProperty.codeId.code))
            {
                return;
            }

            PositionList positionList = new PositionList();
            positionList.ViewModel.ChoseCodeList = codeIDList;
            BaseWindow baseWindow = ClientHelper.CreateBaseWindow(this, positionList, 1000, 500, true, true, true);
            baseWindow.ShowDialog();
        }
    }
}
