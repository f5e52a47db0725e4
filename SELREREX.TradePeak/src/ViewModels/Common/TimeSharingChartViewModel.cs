/*
 * Drives an intraday chart for one contract: a price line, an average-price line and a column
 * series, all fed from time-sale data. InitData runs later on the UI thread; it sets the sample
 * range and date formats, builds the three series, and subscribes. Each batch from
 * CallbackTimeSale is posted to the UI thread and checked against the current callback. Each item
 * then either replaces the latest point (same time) or appends a new one, with listKline kept in
 * step for tooltip lookups. Switching contract, by keyboard message or directly, unsubscribes and
 * clears, rebuilds the series, resubscribes and raises CodeIDChanged.
 */
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using SELREREX.Utility.Log;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.ViewModels.Common
{
    public class TimeSharingChartViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// Receives time-sale batches for one subscription. It passes itself along so the view
        /// model can ignore batches from a callback it has already replaced.
        /// </summary>
        public class CallbackTimeSale : ICallbackTimeSale
        {


            /// <summary>
            ///     分时图VM
            /// </summary>
            private TimeSharingChartViewModel tscVm;

            public CallbackTimeSale(TimeSharingChartViewModel viewModel)
            {
                tscVm = viewModel;
            }

            //更新图表数据
            public void OnTimeSales(List<TimeSale> datas)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            tscVm.OnTimeSales(datas, this);
                        }));
            }
        }

        //定义分时图X轴采样范围
        Abt.Controls.SciChart.IndexRange SAMPLERANGE = new Abt.Controls.SciChart.IndexRange(0, 0);
        //定义分时图坐标
        private Dictionary<DateTime, TimeSale> listKline = new Dictionary<DateTime, TimeSale>();
        /// <summary>
        /// Last point received; a batch item with the same time updates this point instead of
        /// adding a new one. It is reset to a default TimeSale on unsubscribe.
        /// </summary>
        public TimeSale LastTimeSale;
        private Abt.Controls.SciChart.IndexRange xVisibleRange = new Abt.Controls.SciChart.IndexRange(0, 0);
        /// <summary>
        /// Growth of the X axis maximum as a fraction of the data span; 0.05 leaves a small margin
        /// once the sample range is filled.
        /// </summary>
        private Abt.Controls.SciChart.DoubleRange xGrowBy = new Abt.Controls.SciChart.DoubleRange(0, 0.05);
        private bool enableCursorModifier;
        /// <summary>
        /// Count of distinct times appended since the last unsubscribe, compared against the sample
        /// range in SetSampleRange.
        /// </summary>
        private int maxTickCount;
        /// <summary>
        /// Callback of the current subscription, null when not subscribed.
        /// </summary>
        private CallbackTimeSale callBackTimeSale;
        private CustomTscLineTemplateSelector customTscLineTemplateSelector = new CustomTscLineTemplateSelector();
        private CodeID curCodeID;
        private TickDeepLevelEntity tickEntity;


        public int MaxTickCount
        {
            get { return maxTickCount; }
        }

        public CodeID CurCodeID
        {

            get
            {
                return curCodeID;
            }
            set
            {
                curCodeID = value;
                tickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(curCodeID.code);
                // The tip is the code, two spaces, then the symbol name. When no depth entity is
                // cached, the name part is empty.
                CodeIdtip = string.Format("{0}  {1}", curCodeID.code, tickEntity != null ? tickEntity.ContractProperty.ContractProperty.strSymbolName : string.Empty);
            }
        }

        public TickDeepLevelEntity TickEntity
        {
            get
            {
                return tickEntity;
            }
        }

        public Dictionary<DateTime, TimeSale> ListKline
        {
            get { return listKline; }
            set { listKline = value; }
        }

        /// <summary>
        ///     可用数据游标
        /// </summary>
        public bool EnableCursorModifier
        {
            get { return enableCursorModifier; }
            set
            {
                enableCursorModifier = value;
                RaisePropertyChanged("EnableCursorModifier");
                // When the cursor is turned off, the tooltip falls back to the latest point.
                ResetToolTipObj();
            }
        }

        /// <summary>
        ///     X轴可见范围
        /// </summary>
        public IndexRange XVisibleRange
        {
            get
            {
                return xVisibleRange;
            }
            set
            {
                // Equal ranges skip the change notification, so the chart is not refreshed for an
                // identical value.
                if (Object.Equals(xVisibleRange, value))
                    return;
                xVisibleRange = value;
                RaisePropertyChanged("XVisibleRange");
            }
        }

        /// <summary>
        ///     X轴增长
        /// </summary>
        public DoubleRange XGrowBy
        {
            get
            {
                return xGrowBy;
            }
            set
            {
                if (Object.Equals(xGrowBy, value))
                    return;
                xGrowBy = value;
                RaisePropertyChanged("XGrowBy");
            }
        }

        /// <summary>
        ///     自定义分时图线模板选择器
        /// </summary>
        public CustomTscLineTemplateSelector CustomTscLineTemplateSelector
        {
            get
            {
                return this.customTscLineTemplateSelector;

            }
            set
            {
                this.customTscLineTemplateSelector = value;
            }
        }

        private string codeIdtip;
        public string CodeIdtip
        {
            get
            {
                return codeIdtip;
            }
            set
            {
                codeIdtip = value;
                RaisePropertyChanged("CodeIdtip");
            }
        }


        private string dateFormating;
        public string DateFormating
        {
            get { return dateFormating; }
            set
            {
                dateFormating = value;
                RaisePropertyChanged("DateFormating");
            }
        }

        private string timeFormating;
        public string TimeFormating
        {
            get { return timeFormating; }
            set
            {
                timeFormating = value;
                RaisePropertyChanged("TimeFormating");
            }
        }

        private string labelFormating;
        public string LabelFormating
        {
            get { return labelFormating; }
            set { labelFormating = value; RaisePropertyChanged("LabelFormating"); }
        }



        private ObservableCollection<IRenderableSeries> chartSeries;
        /// <summary>
        ///     分时图的所有线
        /// </summary>
        public ObservableCollection<IRenderableSeries> ChartSeries
        {
            get
            {
                if (chartSeries == null)
                {
                    chartSeries = new ObservableCollection<IRenderableSeries>();
                }
                return chartSeries;
            }
            set
            {
                chartSeries = value;
                RaisePropertyChanged("ChartSeries");
            }
        }

        private ObservableCollection<IRenderableSeries> volumeDatas;
        /// <summary>
        ///     成交量数据
        /// </summary>
        public ObservableCollection<IRenderableSeries> VolumeDatas
        {
            get
            {
                if (volumeDatas == null)
                {
                    volumeDatas = new ObservableCollection<IRenderableSeries>();
                }
                return volumeDatas;
            }
            set
            {
                volumeDatas = value;
                RaisePropertyChanged("VolumeDatas");
            }
        }

        private TimeSharingTooltipObject toolTipObj;
        /// <summary>
        ///     提示框数据
        /// </summary>
        public TimeSharingTooltipObject ToolTipObj
        {
            get
            {
                if (toolTipObj == null)
                {
                    toolTipObj = new TimeSharingTooltipObject();
                }
                return toolTipObj;
            }
            set
            {
                toolTipObj = value;
                RaisePropertyChanged("ToolTipObj");
            }
        }

        public event EventHandler CodeIDChanged;
        public TimeSharingChartViewModel(CodeID codeId)
        {

            // An empty code means no contract was given, so the linked message's contract is used.
            if (string.IsNullOrEmpty(codeId.code))
            {
                CurCodeID = GetGangedMsg().ContractCodeId;
            }
            else
            {
                CurCodeID = codeId;
            }
            //触发联动事件,通知其他订阅者切换hq的codeid
            if (CodeIDChanged != null)
                CodeIDChanged(this, null);
            // Registered here and unregistered in Cleanup; the handler also filters on the message
            // sender.
            Messenger.Default.Register<KeyboardMessage>(this, MessageIDs.KeyBoardSprite, ChangeKlineCodeId);
          
            // Deferred to a later dispatcher turn, so the series are built and subscribed on the
            // UI thread after construction.
            Task.Run(() =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            InitData();
                        }));
            });
        }

        #region CleanUp

        //清理
        public override void Cleanup()
        {
            base.Cleanup();
            try
            {
                // Errors while unregistering or unsubscribing are logged instead of propagating
                // out of Cleanup.
                Messenger.Default.Unregister<KeyboardMessage>(this, MessageIDs.KeyBoardSprite);
                UnSubscribeKLine(CurCodeID);
                callBackTimeSale = null;
            }
            catch (Exception exception)
            {
                Logger.Error(exception.ToString());
            }
        }

        #endregion

        #region InitData

        /// <summary>
        ///     初始化数据
        /// </summary>
        public void InitData()
        {
            try
            {
                // This range's Diff is the point count SetSampleRange compares against.
                this.SAMPLERANGE = new IndexRange(0, 540);
                SetTimeFormating();
                //创建分时图
                InitCreateChart();
                SubscribeKLine(CurCodeID);
            }
            catch (Exception exception)
            {
                Logger.Error(exception.ToString());
            }
        }
        private void SetTimeFormating()
        {
            DateFormating = "yyyy/MM/dd";
            TimeFormating = "HH:mm";

            // With these formats the label pattern becomes "yyyy/MM/dd HH:mm".
            LabelFormating = string.Format("{0} {1}", DateFormating, TimeFormating);
        }
        #endregion
        #region Subscribe / UnSubscribe

        /// <summary>
        ///     取消订阅
        /// </summary>
        private void UnSubscribeKLine(CodeID codeID)
        {
            if (callBackTimeSale != null)
            {
                // This must use the code that was subscribed, so callers run it before changing
                // CurCodeID.
                DataManager.Instance.MarketDataCenter.UnSubscriber(codeID, callBackTimeSale);
                callBackTimeSale = null;
            }

            // Only the data is cleared; the series objects stay, so ChartSeries[0], [1] and
            // VolumeDatas[0] remain valid until InitCreateChart replaces them.
            foreach (var iRenderableSeries in ChartSeries)
            {
                iRenderableSeries.DataSeries.Clear();
            }

            foreach (var iRenderableSeries in VolumeDatas)
            {
                iRenderableSeries.DataSeries.Clear();
            }
            // These are reset together so the next batch starts a fresh chart. The default time in
            // the new LastTimeSale makes the first incoming item an append.
            listKline.Clear();
            maxTickCount = 0;
            LastTimeSale = new TimeSale();
        }

        //订阅分时数据,用于画分时图
        private void SubscribeKLine(CodeID codeID)
        {
            if (string.IsNullOrEmpty(codeID.code))
                return;

            callBackTimeSale = new CallbackTimeSale(this);
            DataManager.Instance.MarketDataCenter.Subscribe(codeID, callBackTimeSale);
        }

        #endregion
        #region Other

        //创建图表
        private void InitCreateChart()
        {
            // The order of the series is fixed. OnTimeSales reads ChartSeries[0] as the price
            // line, ChartSeries[1] as the average line, and VolumeDatas[0] as the column series.
            ChartSeries.Clear();
            VolumeDatas.Clear();
            var line = new FastLineRenderableSeries();
            // 获取数据系列点集
            var lineSeries = new XyDataSeries<DateTime, double>();

            // 将数据存储集 作为曲线的X轴及Y轴的数据来源
            // 这里使用的是同一套数据
            if (Application.Current.Resources.Contains("TscSeriesLineColor"))
            {
                line.SeriesColor = (Color)Application.Current.Resources["TscSeriesLineColor"];
            }

            lineSeries.SeriesName = "现价";
            line.DataSeries = lineSeries;
            ChartSeries.Add(line);

            //load avgLine
            var avgLine = new FastLineRenderableSeries();
            // 获取数据系列点集
            var avgLineSeries = new XyDataSeries<DateTime, double>();

            // 将数据存储集 作为曲线的X轴及Y轴的数据来源
            // 这里使用的是同一套数据
            if (Application.Current.Resources.Contains("TscAvgPriceSeriesLineColor"))
            {
                avgLine.SeriesColor = (Color)Application.Current.Resources["TscAvgPriceSeriesLineColor"];
            }
            avgLineSeries.SeriesName = "均价";
            avgLine.DataSeries = avgLineSeries;
            ChartSeries.Add(avgLine);

            var fastColRenderableSeries = new FastColumnRenderableSeries();
            // Column colours are chosen per point by this palette provider.
            fastColRenderableSeries.PaletteProvider = new ColorIfOverThresholdPaletteProvider();
            var chart2FastVolumeSeriesCollection = new XyDataSeries<DateTime, double>();
            // OnTimeSales fills this series with each point's volume.
            chart2FastVolumeSeriesCollection.SeriesName = "持仓量";
            fastColRenderableSeries.DataSeries = chart2FastVolumeSeriesCollection;
            VolumeDatas.Add(fastColRenderableSeries);
        }




        /// <summary>
        /// 接收其他界面的切换代码请求响应
        /// </summary>
        /// <param name="keyboardMessage"></param>
        private void ChangeKlineCodeId(KeyboardMessage keyboardMessage)
        {
            // Only messages whose Sender is this instance are handled, so several charts sharing
            // the message ID don't switch each other.
            if (!ReferenceEquals(this, keyboardMessage.Sender))
                return;

            // An empty code is ignored, so the current subscription stays in place.
            if (string.IsNullOrEmpty(keyboardMessage.CodeID.code))
                return;

            ChangeCodeIDExecute(keyboardMessage.CodeID);
        }


        public void CalcTooltipData(DateTime dt)
        {
            // Nothing is shown until a depth entity exists for the current code.
            if (ListKline == null || TickEntity == null)
                return;
            // Only times received from the feed have entries, so a cursor between points leaves
            // the tooltip unchanged.
            if (listKline.ContainsKey(dt))
            {
                var tale = listKline[dt];
                var tooltip = new TimeSharingTooltipObject();
                tooltip.CPEntity = TickEntity.ContractProperty;
                tooltip.DateInfo = !string.IsNullOrEmpty(DateFormating) ? dt.ToString(DateFormating) : string.Empty;
                tooltip.TimeInfo = !string.IsNullOrEmpty(TimeFormating) ? dt.ToString(TimeFormating) : string.Empty;
                tooltip.Price = tale.price;
                tooltip.AvgPrice = tale.avgPrice;
                tooltip.Volume = tale.volume;
                tooltip.OpenInt = tale.openInt;
                 // This briefly writes the hovered price into the shared tick's last price, so Fluctuation
                 // and FluctuationSpread below are read after that change; the live price is then put back.
                 var liveLast = TickEntity.Tick.last;
                 TickEntity.Tick.last = tale.price;
                tooltip.Fluctuation = TickEntity.Fluctuation;
                tooltip.FluctuationSpread= TickEntity.FluctuationSpread;
                TickEntity.Tick.last = liveLast;
                ToolTipObj = tooltip;
            }

        }

        private void SetSampleRange()
        {
            // maxTickCount is at least 1 here because this runs right after an increment. Example:
            // Diff is 540; with 100 points, 100 < 539, so grow = (540 - 100) / 100 = 4.4. The axis
            // then spans about 100 × (1 + 4.4) = 540 points.
            if (maxTickCount < SAMPLERANGE.Diff - 1)
            {
                double grow = (double)(SAMPLERANGE.Diff - maxTickCount) / maxTickCount;
                XGrowBy = new DoubleRange(0, grow);
            }
            else
            {
                // Once the count reaches 539, the fixed 5% margin applies.
                XGrowBy = new DoubleRange(0, 0.05);
            }
        }

        private void ResetToolTipObj()
        {
            // With the cursor modifier on, the cursor drives the tooltip, so data updates leave it
            // alone.
            if (!EnableCursorModifier)
                CalcTooltipData(LastTimeSale.time);
        }
        //切换合约
        public void ChangeCodeIDExecute(CodeID codeID)
        {
            // The old code is unsubscribed, then the code is switched, fresh series are built and
            // the new code is subscribed. Only then is CodeIDChanged raised, so listeners see the
            // new CurCodeID.
            UnSubscribeKLine(CurCodeID);
            CurCodeID = codeID;
            InitCreateChart();
            SubscribeKLine(CurCodeID);
            //触发联动事件,通知其他订阅者切换hq的codeid
            if (CodeIDChanged != null)
                CodeIDChanged(this, null);

        }
        #endregion


        //订阅返回数据
        public void OnTimeSales(List<TimeSale> timeSaleDatas, CallbackTimeSale callback)
        {
            // Batches are dropped during shutdown or when null.
            if (Application.Current == null)
                return;
            if (timeSaleDatas == null)
                return;
            // This is posted a second time, so the callback check runs when the action executes,
            // after any contract switch queued earlier.
            Application.Current.Dispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        // Drops batches from callbacks that were unsubscribed or replaced, so data
                        // for a previous contract never enters the new chart.
                        if (!ReferenceEquals(callBackTimeSale, callback))
                            return;
                        var lineSeries = ChartSeries[0].DataSeries as XyDataSeries<DateTime, double>;
                        var avgLineSeries = ChartSeries[1].DataSeries as XyDataSeries<DateTime, double>;
                        var columnSeries = VolumeDatas[0].DataSeries as XyDataSeries<DateTime, double>;
                        foreach (var newData in timeSaleDatas)
                        {
                            // A time equal to the previous point's time means that point is still
                            // forming, so it is overwritten. For example, times 09:30, 09:30,
                            // 09:31 give two points, and the first is updated once.
                            if (LastTimeSale.time == newData.time)
                            {
                                listKline[newData.time] = newData;
                                lineSeries.Update(newData.time, newData.price);
                                avgLineSeries.Update(newData.time, newData.avgPrice);
                                columnSeries.Update(newData.time, newData.volume);
                            }
                            else
                            {
                                // Add requires a key not yet present, so this path relies on times
                                // arriving in increasing order, with repeats only for the latest
                                // point.
                                listKline.Add(newData.time, newData);
                                lineSeries.Append(newData.time, newData.price);
                                avgLineSeries.Append(newData.time, newData.avgPrice);
                                columnSeries.Append(newData.time, newData.volume);
                                maxTickCount++;
                                //设置可视区域
                                SetSampleRange();
                            }

                            LastTimeSale = newData;
                        }

                        // The tooltip is refreshed once per batch, after all items are applied.
                        ResetToolTipObj();
                    }));
        }


    }
}
