/*
 * Drives a SciChart price chart for one futures contract. It reads per-chart settings from an XML
 * file, picks a bar interval, builds one price series and one volume column series, and subscribes
 * to bar pushes from the market data center. Pushed batches come back through the nested
 * KlineCallback, are queued onto the UI dispatcher, and are merged into the series, the time-keyed
 * bar dictionary and the optional tooltip view model. The callback instance doubles as the
 * subscription token: unsubscribing clears it and each subscribe with a non-empty code creates a
 * new one, so batches from an older subscription are dropped. InitData must run first, and
 * switching contract or interval always runs unsubscribe, chart rebuild and subscribe in that
 * order.
 */
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models.Settings;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Common
{
    /// <summary>
    /// K线图表ViewModel
    /// </summary>
    public class KLineChartViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// Width of the default visible window in bars; SAMPLERANGE spans 0 to this value, and both
        /// SetSampleRange and GetGrowBy compare the loaded bar count against it.
        /// </summary>
        public const int CONSTSAMPLE = 200;     // K线图初始化绘制K线条数
        private string commoditySettingsFile;       // 合约设置存储文件路径
        /// <summary>
        /// Number of empty bar slots kept to the right of the newest bar; used both in GetGrowBy's
        /// margin ratio and in the first window computed by SetSampleRange.
        /// </summary>
        private int ExtraSample = 5;                // 额外绘制条数

        /// <summary>
        /// Set by the first InitData call and never cleared; it makes later InitData calls
        /// unsubscribe first and lets ReceiveGangedMsg act.
        /// </summary>
        public bool IsInitialized { get; private set; }              // 是否已完成初始化

        /// <summary>
        /// A public mutable field, not a constant, that InitCreateChart resets for every new chart;
        /// its Diff (200 by default) is the threshold below which the whole default window is
        /// shown.
        /// </summary>
        public IndexRange SAMPLERANGE = new IndexRange(0, CONSTSAMPLE); // K线最新数据绘制范围
        /// <summary>
        /// Counts bars appended by OnKline since the last unsubscribe; in-place updates of the last
        /// bar are not counted, and UnSubscribeKLine resets it to zero.
        /// </summary>
        private int maxTickCount;                           // 当前K线图已加载K线条数
        public int MaxTickCount { get { return maxTickCount; } }
        private SELREREX.TradePeak.Models.Settings.CommoditySettingsEntity commoditySettings;        // 合约设置实体
        private TimeType timeType = TimeType.TIME_TYPE_M1;  // 时间类型

        /// <summary>
        /// Each incoming bar's time is compared with this one in OnKline to choose between updating
        /// the last point and appending; ResetToolTipObj also uses its time while the crosshair is
        /// off.
        /// </summary>
        public KLine lastKline;                             // 当前K线图最后一条K线

        /// <summary>
        /// SubscribeKLine writes this field directly, without a change notification, to reset it to
        /// 0..0, which SetSampleRange reads as the first batch of a subscription.
        /// </summary>
        private IndexRange xVisibleRange = new IndexRange(0, 0);    // 当前最新数据绘制范围
        private DoubleRange xGrowBy = new DoubleRange(0, 0);        // 右侧空白数据绘制范围

        private CppBllWrapper.CodeID curCodeID;         // 当前K线图合约Code
        public CppBllWrapper.CodeID CurCodeID
        {
            get { return curCodeID; }
            // Every assignment re-resolves the tick entity by code and rebuilds CodeIdtip as the
            // code, two spaces and the symbol name, or just the code and the spaces when no entity
            // is found. It does not touch subscriptions; ChangeCodeIDExecute unsubscribes with the
            // old value before assigning.
            set
            {
                curCodeID = value;
                tickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(curCodeID.code);
                CodeIdtip = string.Format("{0}  {1}", curCodeID.code, tickEntity != null ? tickEntity.ContractProperty.ContractProperty.strSymbolName : string.Empty);
            }
        }

        /// <summary>
        /// Keyed by bar time; CalcTooltipData looks bars up by exact time, and OnKline uses Add for
        /// new times, so a batch must not repeat any time other than the current last bar's, since
        /// Dictionary.Add throws on an existing key.
        /// </summary>
        private Dictionary<DateTime, KLine> listKline = new Dictionary<DateTime, KLine>();      // 当前K线图数据集合

        private SELREREX.TradePeak.Entity.TickDeepLevelEntity tickEntity;
        /// <summary>
        /// 当前Tick推送实体
        /// </summary>
        public SELREREX.TradePeak.Entity.TickDeepLevelEntity TickEntity
        {
            get { return tickEntity; }
        }

        private TooltipObject toolTipObj;
        public TooltipObject ToolTipObj
        {
            // Created lazily so CloseTip and PriceTip never read a null object before the first
            // bar arrives.
            get { return toolTipObj ?? (toolTipObj = new TooltipObject()); }
            set
            {
                // Raising CloseTip and PriceTip here is what refreshes those two derived strings,
                // as they have no backing fields of their own.
                toolTipObj = value;
                RaisePropertyChanged("ToolTipObj");
                RaisePropertyChanged("CloseTip");
                RaisePropertyChanged("PriceTip");
            }
        }
        private IList<CppBllWrapper.TimeType> timeTypeList;
        public IList<CppBllWrapper.TimeType> TimeTypeList
        {
            get
            {
                // Builds a fresh list on every read from all enum values except the zero value
                // default(TimeType); the field is overwritten each time, so each read hands
                // bindings a new instance.
                var list = (from CppBllWrapper.TimeType it in Enum.GetValues(typeof(CppBllWrapper.TimeType))
                            where it != default(CppBllWrapper.TimeType)
                            select it );
                timeTypeList = new List<CppBllWrapper.TimeType>(list);
                return timeTypeList;
            }
        }
        /// <summary>
        /// 当前K线图的时间类型
        /// </summary>
        public CppBllWrapper.TimeType TimeType
        {
            get { return timeType; }
            set
            {
                // Setting the interval also recomputes DateFormating, TimeFormating and
                // LabelFormating. It does not resubscribe; callers pair it with UnSubscribeKLine,
                // InitCreateChart and SubscribeKLine.
                timeType = value;
                SetTimeFormating(value);
                RaisePropertyChanged("TimeType");
            }
        }

        private string codeIdtip;
        /// <summary>
        /// 当前K线图合约CodeID
        /// </summary>
        public string CodeIdtip
        {
            get { return codeIdtip; }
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
            set
            {
                labelFormating = value;
                RaisePropertyChanged("LabelFormating");
            }
        }


        public string CloseTip
        {
            // Recomputed from ToolTipObj on every read; the ToolTipObj setter raises this
            // property's change notification, and PriceTip's below.
            get { return string.Format("C = {0}", ToolTipObj.Close); }
        }

        public string PriceTip
        {
            get { return string.Format("O = {0}  H = {1}  L = {2}", ToolTipObj.Open, ToolTipObj.High, ToolTipObj.Low); }
        }

        private string timeTip;
        public string TimeTip
        {
            get { return timeTip; }
            set
            {
                timeTip = value;
                RaisePropertyChanged("TimeTip");
            }
        }

        private ObservableCollection<IRenderableSeries> chartSeries;
        /// <summary>
        /// 每个K线图实例中的数据绘制集合
        /// </summary>
        public ObservableCollection<IRenderableSeries> ChartSeries
        {
            get { return chartSeries ?? (chartSeries = new ObservableCollection<IRenderableSeries>()); }
            set
            {
                chartSeries = value;
                RaisePropertyChanged("ChartSeries");
            }
        }

        private ObservableCollection<IRenderableSeries> volumeDatas;
        /// <summary>
        /// 每个K线图实例中持仓量绘制集合
        /// </summary>
        public ObservableCollection<IRenderableSeries> VolumeDatas
        {
            get { return volumeDatas ?? (volumeDatas = new ObservableCollection<IRenderableSeries>()); }
            set
            {
                volumeDatas = value;
                RaisePropertyChanged("VolumeDatas");
            }
        }

        private bool enableCursorModifier;
        /// <summary>
        /// 十字光标属性
        /// </summary>
        public bool EnableCursorModifier
        {
            get { return enableCursorModifier; }
            set
            {
                // Turning the crosshair off immediately snaps the tooltip back to the last bar
                // through ResetToolTipObj; turning it on leaves the current tooltip as it is.
                enableCursorModifier = value;
                RaisePropertyChanged("EnableCursorModifier");
                ResetToolTipObj();
            }
        }

        /// <summary>
        /// 当前图表数据可视区域
        /// </summary>
        public IndexRange XVisibleRange 
        {
            get { return xVisibleRange; }
            set
            {
                if (Equals(xVisibleRange, value))
                {
                    return;
                }

                xVisibleRange = value;
                RaisePropertyChanged("XVisibleRange");
            }
        }

        /// <summary>
        /// 右侧空白数据绘制范围
        /// </summary>
        public DoubleRange XGrowBy
        {
            get { return xGrowBy; }
            set
            {
                if (Equals(xGrowBy, value))
                {
                    return;
                }

                xGrowBy = value;
                RaisePropertyChanged("XGrowBy");
            }
        }

        /// <summary>
        /// K线图代码模板选择器
        /// </summary>
        public CustomKlineTemplateSelector CustomTemplateSelector
        {
            get { return customTemplateSelector; }
            set { customTemplateSelector = value; }
        }

        private CustomKlineTemplateSelector customTemplateSelector = new CustomKlineTemplateSelector();

        /// <summary>
        /// Raised by ChangeCodeIDExecute after the new contract's subscription has been requested.
        /// </summary>
        public event EventHandler CodeIDChanged;
        /// <summary>
        /// K线图切换主力合约
        /// </summary>
        public RelayCommand<CodeID> ChangeCodeIDCmd
        {
            // The command is created once and bound to ChangeCodeIDExecute; no CanExecute
            // predicate is given, so it is always executable.
            get { return changeCodeIDCmd ?? (changeCodeIDCmd = new RelayCommand<CodeID>(ChangeCodeIDExecute)); }
        }

        /// <summary>
        /// K线图切换时间类型命令
        /// </summary>
        public RelayCommand<TimeType> ChangeTimeTypeCmd
        {
            get { return changeTimeTypeCmd ?? (changeTimeTypeCmd = new RelayCommand<TimeType>(ChangeTimeTypeExecute)); }
        }

        /// <summary>
        /// Raised at the end of a successful InitData and of ChangeTimeTypeExecute.
        /// </summary>
        public event EventHandler TimeTypeChanged;

        private ShowKLineDataViewModel showKLineDataVM;
        /// <summary>
        /// 显示鼠标所在位置的K线Tooltip
        /// </summary>
        public ShowKLineDataViewModel ShowKLineDataVM
        {
            get { return showKLineDataVM; }
            set
            {
                // Seeds the tooltip view model with a copy of the bars loaded so far; OnKline then
                // forwards each later batch to it. Assigning null throws here because the new
                // value is dereferenced.
                showKLineDataVM = value;
                showKLineDataVM.KlineList = new ObservableCollection<KLine>(listKline.Values);
            }
        }

        private RelayCommand<CodeID> changeCodeIDCmd;
        private RelayCommand<TimeType> changeTimeTypeCmd;

        public KLineChartViewModel(CppBllWrapper.CodeID codeId)
        {
            // An empty code falls back to the contract carried by the base class's current ganged
            // message, so a chart opened without a contract follows the linked one.
            if (string.IsNullOrEmpty(codeId.code))
            {
                CurCodeID = GetGangedMsg().ContractCodeId;
            }
            else
            {
                CurCodeID = codeId;
            }
            if (CodeIDChanged != null)
                CodeIDChanged(this, null);

            // Keyboard sprite messages are routed to ChangeKlineCodeId; Cleanup unregisters this
            // handler.
            Messenger.Default.Register<KeyboardMessage>(this, MessageIDs.KeyBoardSprite, ChangeKlineCodeId);
        }

        private void ChangeKlineCodeId(KeyboardMessage keyboardMessage)
        {
            // Only messages whose Sender is this very instance are applied, so a keyboard
            // selection made in one chart does not switch other charts; messages with an empty
            // code are ignored.
            if (!object.ReferenceEquals(this, keyboardMessage.Sender))  // 不改变自身的状态
                return;
            if (string.IsNullOrEmpty(keyboardMessage.CodeID.code))
                return;

            ChangeCodeIDExecute(keyboardMessage.CodeID);
        }

        /// <summary>
        /// K线图页面关闭
        /// </summary>
        public override void Cleanup()
        {
            // The base cleanup runs first; unsubscribing then clears series and data, and any
            // exception is logged instead of thrown so closing the view carries on.
            base.Cleanup();
            try
            {
                Messenger.Default.Unregister<KeyboardMessage>(this, MessageIDs.KeyBoardSprite);
                UnSubscribeKLine(CurCodeID, TimeType);   // 取消上一合约K线订阅
            }
            catch (Exception ex) { Utility.Log.Logger.Error(ex.ToString()); }
        }

        /// <summary>
        /// 接收K线页面联动消息
        /// </summary>
        /// <param name="gangedMsg"></param>
        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            // Messages that arrive before InitData are dropped, because no settings or series
            // exist yet to rebuild.
            if(!IsInitialized)
                return;

            if (gangedMsg.GangedType == GangedType.CommodityGanged)
            {
                var ci = gangedMsg.ContractCodeId;
                if (!string.IsNullOrEmpty(ci.code))
                {
                    // A message for the contract already shown is skipped, which avoids tearing
                    // down and reloading an identical subscription.
                    if (!gangedMsg.ContractCodeId.Equals(CurCodeID))
                    {
                        // The switch is queued on the UI dispatcher because it clears and rebuilds
                        // collections bound to the chart.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ChangeCodeIDExecute(gangedMsg.ContractCodeId);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// 初始化页面数据源
        /// ① 获取选中的合约设置
        /// ② 取消上一合约的K线订阅
        /// ③ 订阅当前合约的K线
        /// </summary>
        public void InitData(string kLineUid)
        {
            try
            {
                // On a re-init the old subscription is removed first, since the settings read next
                // may change both the interval and the range.
                if (IsInitialized)
                {
                    UnSubscribeKLine(CurCodeID, TimeType);   // 取消上一合约K线订阅
                }
                else
                {
                    IsInitialized = true;
                }

                // Settings must be loaded before the interval is derived from them and before
                // SubscribeKLine reads their range type.
                GetCommoditySettings(kLineUid);             // 读取当前指定合约的设置

                TimeType = CsTimeTypeToTimeType(commoditySettings);    // 根据设置的时间类型初始化当前时间类型

                // The series must exist before subscribing, because OnKline indexes ChartSeries[0]
                // and VolumeDatas[0] and casts them according to the current TimeType.
                InitCreateChart(TimeType);                  // 创建K线图数据源

                SubscribeKLine(CurCodeID, TimeType, commoditySettings);       // 订阅当前合约K线

                // An exception anywhere above is logged and leaves the steps that already ran in
                // place, with IsInitialized already true and this event not raised.
                if (TimeTypeChanged != null)
                    TimeTypeChanged(this, null);
            }
            catch (Exception ex) 
            {
                Utility.Log.Logger.Error(ex.ToString());
            }
        }

        private void GetCommoditySettings(string kLineUid)
        {
            // Each chart uid has its own settings file; the path is kept so ChangeTimeTypeExecute
            // writes the chosen interval back to the same file.
            commoditySettingsFile = SystemConfig.GetCommoditySettingsFile(kLineUid);
            commoditySettings = Serializer.XmlDeserializerFromFile<SELREREX.TradePeak.Models.Settings.CommoditySettingsEntity>(commoditySettingsFile);
            // A null deserialization result is replaced by a default entity, so later steps can
            // read RangeType and the time selections without null checks.
            if (commoditySettings == null)
                commoditySettings = new SELREREX.TradePeak.Models.Settings.CommoditySettingsEntity();
        }

        private void SetTimeFormating(CppBllWrapper.TimeType tType)
        {
            // The date part is the same for every interval and only the time part varies. For M60
            // and M240 the pattern "HH:00" prints the hour with a literal 00, so 13:45 shows as
            // 13:00. Day, week, month and unknown values leave LabelFormating as the date pattern
            // plus a trailing space.
            DateFormating = "yyyy/MM/dd";
            switch (tType)
            {
                case CppBllWrapper.TimeType.TIME_TYPE_TICK:    // Tick 线
                    TimeFormating = "HH:mm:ss.fff";
                    break;
                case CppBllWrapper.TimeType.TIME_TYPE_S10:     // 10s
                    TimeFormating = "HH:mm:ss";
                    break;
                case CppBllWrapper.TimeType.TIME_TYPE_M1:      // 1分钟
                case CppBllWrapper.TimeType.TIME_TYPE_M5:      // 5分钟
                case CppBllWrapper.TimeType.TIME_TYPE_M15:     // 15分钟
                case CppBllWrapper.TimeType.TIME_TYPE_M30:     // 30分钟
                    TimeFormating = "HH:mm";
                    break;
                case CppBllWrapper.TimeType.TIME_TYPE_M60:     // 1小时
                case CppBllWrapper.TimeType.TIME_TYPE_M240:    // 4小时
                    TimeFormating = "HH:00";
                    break;
                case CppBllWrapper.TimeType.TIME_TYPE_DAY:     // 天
                case CppBllWrapper.TimeType.TIME_TYPE_WEEK:    // 周
                case CppBllWrapper.TimeType.TIME_TYPE_MON:     // 月
                    TimeFormating = "";
                    break;
                default:
                    TimeFormating = "";
                    break;
            }

            LabelFormating = string.Format("{0} {1}", DateFormating, TimeFormating);
        }

        private CppBllWrapper.TimeType CsTimeTypeToTimeType(SELREREX.TradePeak.Models.Settings.CommoditySettingsEntity cs)
        {
            // One minute is the fallback: the N-second and N-minute choices, Year, and any
            // unmatched value all return TIME_TYPE_M1. SetCsTimeType is the reverse mapping used
            // when the interval is saved.
            CppBllWrapper.TimeType ttype = TimeType.TIME_TYPE_M1;
            switch (cs.TimeBigType)                      // K线时间类型，如秒、分钟、日等，先匹配时间类型大类
            {
                case TimeBigType.Second:            // Tick或N秒
                    switch (cs.SelectedSecondType)
                    {
                        case SecondType.SN:         // N秒，由设置决定
                            break;
                        case SecondType.T1:         // Tick 线
                            ttype = TimeType.TIME_TYPE_TICK;
                            break;
                        case SecondType.S10:        // 10s
                            ttype = TimeType.TIME_TYPE_S10;
                            break;
                    }
                    break;
                case TimeBigType.Minute:            // N分钟
                    switch (cs.SelectedMinuteType)
                    {
                        case MinuteType.MN:         // N分钟，由设置决定
                            break;
                        case MinuteType.M1:         //1分钟
                            ttype = TimeType.TIME_TYPE_M1;
                            break;
                        case MinuteType.M5:         //5分钟
                            ttype = TimeType.TIME_TYPE_M5;
                            break;
                        case MinuteType.M15:        //15分钟
                            ttype = TimeType.TIME_TYPE_M15;
                            break;
                        case MinuteType.M30:        //30分钟
                            ttype = TimeType.TIME_TYPE_M30;
                            break;
                        case MinuteType.M60:
                            ttype = TimeType.TIME_TYPE_M60;
                            break;
                        case MinuteType.M240:
                            ttype = TimeType.TIME_TYPE_M240;
                            break;
                    }
                    break;
                case TimeBigType.Day:            // 天
                    ttype = TimeType.TIME_TYPE_DAY;
                    break;
                case TimeBigType.Month:          // 月
                    ttype = TimeType.TIME_TYPE_MON;
                    break;
                case TimeBigType.Week:           // 周
                    ttype = TimeType.TIME_TYPE_WEEK;
                    break;
                case TimeBigType.Year:           // 年，暂不处理
                    break;
            }

            return ttype;
        }

        private void UnSubscribeKLine(CppBllWrapper.CodeID codeID, CppBllWrapper.TimeType tType)
        {
            // Everything below runs only while a subscription callback exists, so calling this
            // before any subscribe, or twice in a row, does nothing.
            if (kCallBack != null)
            {
                // With an empty code no market subscription was made, but the local data is still
                // cleared.
                if (!string.IsNullOrEmpty(codeID.code))
                {
                    DataManager.Instance.MarketDataCenter.UnSubscriber(codeID, tType, kCallBack); //取消当前合约K线订阅
                }

                // Clearing the callback before the data makes any OnKline batch still queued for
                // the old subscription fail its identity check and be dropped.
                kCallBack = null;
                // 将之前的数据源全部清空
                foreach (var series in ChartSeries)
                {
                    series.DataSeries.Clear();
                }

                foreach (var series in VolumeDatas)
                {
                    series.DataSeries.Clear();
                }

                listKline.Clear();

                maxTickCount = 0;

                // The last bar is replaced with an empty one so the next batch is not compared
                // with the previous contract's or interval's last bar.
                lastKline = new KLine();
                // tooltip数据源也要清空
                if (showKLineDataVM != null)
                {
                    showKLineDataVM.KlineList.Clear();
                }
            }
        }


        private KlineCallback kCallBack = null;
        /// <summary>
        /// 订阅当前品种K线
        /// </summary>
        /// <param name="codeID"></param>
        /// <param name="tType"></param>
        /// <param name="cse"></param>
        private void SubscribeKLine(CodeID codeID, TimeType tType, SELREREX.TradePeak.Models.Settings.CommoditySettingsEntity cse)
        {
            // An empty code leaves kCallBack null, so OnKline drops every batch and
            // UnSubscribeKLine's body is skipped until a valid code is subscribed.
            if (string.IsNullOrEmpty(codeID.code))
            {
                return;
            }

            // A new callback per subscription is the token OnKline checks, so only data belonging
            // to this subscription is drawn.
            kCallBack = new KlineCallback(this);
            // Resetting the window to 0..0 marks the next SetSampleRange call as the first batch
            // of this subscription.
            xVisibleRange = new IndexRange(0, 0);
            // SampleNum passes cse.SampleNum as the count, SinceN passes a start time computed
            // from now, and DateTime uses the configured start date, with or without an end date.
            if (cse.RangeType == RangeType.SampleNum)   // N条
            {
                DataManager.Instance.MarketDataCenter.Subscribe(codeID, tType, cse.SampleNum, kCallBack);
            }
            else if (cse.RangeType == RangeType.SinceN)  // 最近N时间
            {
                DateTime lastTime = DateTime.Now;
                switch (cse.SinceTimeType)
                {
                    case TimeBigType.Day:     // 天
                        // Round-trips through a date string to cut the time of day, then steps
                        // back cse.SinceTime days from today's midnight.
                        DateTime.TryParse(lastTime.ToString("yyyy-MM-dd"), out lastTime);
                        lastTime = lastTime.AddDays(-1 * cse.SinceTime);
                        break;
                    case TimeBigType.Week:    // 周
                        // Week, month and year step back from the current moment without trimming
                        // the time of day; for example SinceTime 2 with Week starts exactly 14
                        // days before now. Any other SinceTimeType keeps the start at now.
                        lastTime = lastTime.AddDays(-7 * cse.SinceTime);   
                        break;
                    case TimeBigType.Month:   // 月
                        lastTime = lastTime.AddMonths(-1 * cse.SinceTime);  
                        break;
                    case TimeBigType.Year:    // 年
                        lastTime = lastTime.AddYears(-1 * cse.SinceTime);
                        break;
                }
                DataManager.Instance.MarketDataCenter.Subscribe(codeID, tType, lastTime, kCallBack);
            }
            else if (cse.RangeType == RangeType.DateTime)   // 时间区间
            {
                if (!cse.EnableEndDate)
                {
                    DataManager.Instance.MarketDataCenter.Subscribe(codeID, tType, cse.StartDate, kCallBack);
                }
                else
                {
                    // With an end date this is a one-shot fetch, not a live subscription: bars in
                    // the range, with the count capped at int.MaxValue, are read into klines and
                    // passed to OnKline with the fresh callback so they pass the identity check.
                    List<KLine> klines = null;
                    DataManager.Instance.MarketDataCenter.GetKlineByRange(codeID, tType, cse.StartDate, cse.EndDate, int.MaxValue, out klines);
                    OnKline(klines, kCallBack);
                }
            }
        }

        /// <summary>
        /// 根据选中时间类型创建K线图数据源：
        /// 价格绘制集合、持仓量绘制集合
        /// </summary>
        /// <param name="tType">时间类型</param>
        private void InitCreateChart(TimeType tType)
        {
            // Restores the default 200-bar window for each new chart.
            SAMPLERANGE = new IndexRange(0, CONSTSAMPLE);
            // Clearing replaces the series objects, so exactly one price series and one volume
            // series exist afterwards, which is what OnKline's index 0 relies on. Tick data gets a
            // close-price line and every other interval an OHLC candlestick series.
            ChartSeries.Clear();
            VolumeDatas.Clear();
            switch (tType)
            {
                case TimeType.TIME_TYPE_TICK:
                    FastLineRenderableSeries lineSeries = new FastLineRenderableSeries();
                    XyDataSeries<DateTime, double> priceDatasLine = new XyDataSeries<DateTime, double>();
                    priceDatasLine.SeriesName = "Tick线";
                    lineSeries.DataSeries = priceDatasLine;
                    ChartSeries.Add(lineSeries); 
                    break;
                default:
                    FastCandlestickRenderableSeries highLowSeries = new FastCandlestickRenderableSeries();
                    OhlcDataSeries<DateTime, double> priceDatas1 = new OhlcDataSeries<DateTime, double>();
                    priceDatas1.SeriesName = "K线";
                    highLowSeries.DataSeries = priceDatas1;
                    ChartSeries.Add(highLowSeries); 
                    break;
            }
            var columnSeries = new FastColumnRenderableSeries();
            // Column colours come from ColorIfOverThresholdPaletteProvider; this volume series is
            // built for both chart kinds and receives kLine.vol in OnKline.
            columnSeries.PaletteProvider = new ColorIfOverThresholdPaletteProvider();

            XyDataSeries<DateTime, double> volumeDatas = new XyDataSeries<DateTime, double>();
            volumeDatas.SeriesName = "持仓量";
            columnSeries.DataSeries = volumeDatas;
            VolumeDatas.Add(columnSeries);
        }

        internal void OnKline(List<KLine> kLines, KlineCallback callback)
        {
            // Returns without dispatching when there is no WPF Application, and ignores a null
            // batch, such as a range fetch that produced none.
            if (Application.Current == null)
                return;

            if (kLines == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Batches from a superseded or cleared subscription are dropped here, on the UI
                // thread, after earlier queued work such as an unsubscribe has already run.
                if (this.kCallBack != callback)
                    return;

                // Only appended bars are counted. For example, a batch of three whose first bar
                // repeats the last bar's time updates one point and appends two, so newbarCount is
                // 2; that value feeds maxTickCount and how far SetSampleRange slides the window.
                int newbarCount = 0;
                if (showKLineDataVM != null)
                    showKLineDataVM.OnKline(kLines);

                // The branch must match the series InitCreateChart built for the same TimeType;
                // every path that changes TimeType rebuilds the chart before subscribing, so the
                // casts below find the expected types.
                switch (TimeType)
                {
                    case CppBllWrapper.TimeType.TIME_TYPE_TICK:
                        var priceDatasLine = ChartSeries[0].DataSeries as XyDataSeries<DateTime, double>;
                        var volumeDatalLine = VolumeDatas[0].DataSeries as XyDataSeries<DateTime, double>;
                        foreach (KLine kLine in kLines)
                        {
                            // A bar with the last bar's time is a revision of the bar still in
                            // progress: the dictionary entry and both series points are
                            // overwritten instead of appended. The tick chart stores only the
                            // close price.
                            if (lastKline.time == kLine.time)
                            {
                                listKline[kLine.time] = kLine;
                                priceDatasLine.Update(kLine.time, kLine.close);
                                volumeDatalLine.Update(kLine.time, kLine.vol);
                            }
                            else
                            {
                                listKline.Add(kLine.time, kLine);
                                priceDatasLine.Append(kLine.time, kLine.close);
                                volumeDatalLine.Append(kLine.time, kLine.vol);
                                newbarCount++;
                            }
                            lastKline = kLine;  //记录最后一根K线
                        }
                        break;
                    default:
                        var priceDatasHighLow = ChartSeries[0].DataSeries as OhlcDataSeries<DateTime, double>;
                        var volumeDataHighLow = VolumeDatas[0].DataSeries as XyDataSeries<DateTime, double>;
                        foreach (KLine kLine in kLines)
                        {
                            // Same merge rule as the tick branch, but the candlestick series keeps
                            // open, high, low and close.
                            if (lastKline.time == kLine.time)
                            {
                                listKline[kLine.time] = kLine;
                                priceDatasHighLow.Update(kLine.time, kLine.open, kLine.high, kLine.low, kLine.close);
                                volumeDataHighLow.Update(kLine.time, kLine.vol);
                            }
                            else
                            {
                                listKline.Add(kLine.time, kLine);
                                priceDatasHighLow.Append(kLine.time, kLine.open, kLine.high, kLine.low, kLine.close);
                                volumeDataHighLow.Append(kLine.time, kLine.vol);
                                newbarCount++;
                            }
                            lastKline = kLine;  //记录最后一根K线
                        }
                        break;
                }

                maxTickCount += newbarCount;

                // 设置可视范围
                SetSampleRange(commoditySettings.RangeType, newbarCount);
                ResetToolTipObj();
            }));
        }

        /// <summary>
        /// Builds a tooltip only for a time that exactly matches a loaded bar; any other time, or a
        /// missing tick entity for the contract, leaves the previous tooltip in place. Assigning
        /// ToolTipObj raises CloseTip and PriceTip, and TimeTip uses the combined label pattern.
        /// </summary>
        public void CalcTooltipData(DateTime dt)
        {
            if (listKline == null || TickEntity == null)
                return;

            if (listKline.ContainsKey(dt))
            {
                var kl = listKline[dt];
                TooltipObject tipObj = new TooltipObject();
                tipObj.CPEntity = TickEntity.ContractProperty;
                // Empty patterns are checked because day, week and month intervals set
                // TimeFormating to an empty string, which gives an empty TimeInfo.
                tipObj.DateInfo = (!string.IsNullOrEmpty(DateFormating)) ? dt.ToString(DateFormating) : string.Empty;
                tipObj.TimeInfo = (!string.IsNullOrEmpty(TimeFormating)) ? dt.ToString(TimeFormating) : string.Empty;
                tipObj.Open = kl.open;
                tipObj.High = kl.high;
                tipObj.Low = kl.low;
                tipObj.Close = kl.close;
                tipObj.Volume = kl.vol;
                tipObj.Openint = kl.openint;
                ToolTipObj = tipObj;
                TimeTip = dt.ToString(LabelFormating);
            }
        }

        /// <summary>
        /// 设置图表绘制的数据范围：
        /// ① K线数据灌注后，判断K线条数是否小于绘制范围，如果不足，使用当前绘制范围；否则绘制最新数据；
        /// ② 设置绘制数据右侧的空白区域
        /// </summary>
        /// <param name="rangeType"></param>
        /// <param name="count"></param>
        private void SetSampleRange(RangeType rangeType, int count)
        {
            // All three range types share one rule; any other value leaves the window and the
            // right margin unchanged.
            switch (rangeType)
            {
                case RangeType.SampleNum:
                case RangeType.SinceN:
                case RangeType.DateTime:
                    // Worked example with the default window (Diff 200, ExtraSample 5): while
                    // fewer than 199 bars are loaded, the whole 0..200 window is shown. A first
                    // batch of 1000 bars gives 0+1000-205 to 0+1000+5, that is 795..1005, and a
                    // later batch adding one bar slides it to 796..1006.
                    XGrowBy = GetGrowBy();
                    if (maxTickCount < SAMPLERANGE.Diff-1)
                    {
                        XVisibleRange = SAMPLERANGE;
                    }
                    else
                    {
                        IndexRange temp = xVisibleRange;
                        // Min equals Max only after SubscribeKLine's reset, so this branch runs
                        // when the first batch already reaches 199 bars; otherwise the window was
                        // set to SAMPLERANGE earlier and is slid from there.
                        if (xVisibleRange.Min == xVisibleRange.Max)   // 第一次初始化会求得一个绘制范围
                        {
                            XVisibleRange = new IndexRange(temp.Min + count - (SAMPLERANGE.Diff + ExtraSample), temp.Max + count + ExtraSample);
                        }
                        else
                        {
                            XVisibleRange = new IndexRange(temp.Min + count, temp.Max + count);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 右侧空白区域绘制问题：按额外绘制条数计算右侧留白的比例
        /// </summary>
        /// <returns></returns>
        private DoubleRange GetGrowBy()
        {
            // Returns the right margin as a fraction of the loaded data for XGrowBy's max, and 0
            // with no bars. Below 199 bars it pads the data out to 205 slots: 100 bars give
            // (200+5-100)/100 = 1.05. From 199 bars on it reserves five slots: 500 bars give 5/500
            // = 0.01.
            double percentGrow = 0;
            DoubleRange dr = new DoubleRange(0, percentGrow);
            if (maxTickCount <= 0)
                return dr;

            if (maxTickCount < SAMPLERANGE.Diff-1)
                percentGrow = (SAMPLERANGE.Diff + ExtraSample - maxTickCount) * 1.0 / maxTickCount;
            else
                percentGrow = ExtraSample * 1.0 / (maxTickCount * 1.0);
            dr = new DoubleRange(0, percentGrow);
    
            return dr;
        }

        /// <summary>
        /// 设置K线图向左侧平移度数
        /// </summary>
        /// <param name="minStep">X轴平移量</param>
        /// <param name="maxStep">最大未数据平移时按质量平移</param>
        public void LeftMoveVisibleRange(int minStep, int maxStep)
        {
            // Panning left happens only while the window starts after SAMPLERANGE.Min, 0 by
            // default; both ends move by the same step, so the width is kept.
            if (XVisibleRange.Min > SAMPLERANGE.Min)    // X轴数据未完全平移，再平移
            {
                IndexRange xRange = null;
                if ((XVisibleRange.Min - XVisibleRange.Max) < maxStep)  // 防止无数据时继续平移
                {
                    xRange = new IndexRange(XVisibleRange.Min - minStep, XVisibleRange.Max - minStep);      // 每次增减一个数据
                }
                else
                {
                    xRange = new IndexRange(XVisibleRange.Min - maxStep, XVisibleRange.Max - maxStep);
                }

                XVisibleRange = xRange;
            }
        }

        /// <summary>
        /// 设置K线绘制范围，向右侧移动
        /// </summary>
        /// <param name="minStep">X轴平移量</param>
        /// <param name="maxStep">最大未数据平移时按质量平移</param>
        public void RightMoveVisibleRange(int minStep, int maxStep)
        {
            IndexRange xRange = null;
            // Near the end of the data the step shrinks: with MaxTickCount 1000, a window max of
            // 995 and maxStep 10, only 5 bars remain, so the window moves by minStep; otherwise it
            // moves by maxStep.
            if ( MaxTickCount - XVisibleRange.Max < maxStep)      // 此时已无数据， // 防止无数据时继续平移
            {
                xRange = new IndexRange(XVisibleRange.Min + minStep, XVisibleRange.Max + minStep);    //  每次增减一个数据
            }
            else
            {
                xRange = new IndexRange(XVisibleRange.Min + maxStep, XVisibleRange.Max + maxStep);       //正常切换
            }

            XVisibleRange = xRange;
        }

        /// <summary>
        /// 放大K线
        /// </summary>
        public void ZoomInChart(int minStep, int maxStep)
        {
            // Zooming in keeps Min and pulls Max left. For example, 0..200 with maxStep 20 takes
            // the second branch and gives 0..180, while 100..110 with minStep 1 and maxStep 20
            // takes the first and gives 100..109. Neither branch runs when the width would drop
            // below 1.
            if ((XVisibleRange.Max - XVisibleRange.Min) < maxStep && (XVisibleRange.Max - XVisibleRange.Min - minStep) >= 1)  // 防止开始极限
            {
                XVisibleRange = new IndexRange(XVisibleRange.Min, XVisibleRange.Max - minStep);
            }
            else if ((XVisibleRange.Max - XVisibleRange.Min - maxStep) >= 1)
            {
                XVisibleRange = new IndexRange(XVisibleRange.Min, XVisibleRange.Max - maxStep);
            }
        }
        /// <summary>
        /// 缩小K线
        /// </summary>
        public void ZoomOutChart(int minStep, int maxStep)
        {
            int maxIndex = 0;
            // Zooming out is limited to the larger of the loaded bar count and SAMPLERANGE.Max.
            // SAMPLERANGE stays at the default window, so zooming out can always reach its Max.
            maxIndex = (MaxTickCount < SAMPLERANGE.Max) ? SAMPLERANGE.Max : MaxTickCount; // 如果推送数据小于画图范围
            // Zooming out keeps Min and only extends Max. With 1000 bars loaded, a window max of
            // 995 and maxStep 10, just 5 bars remain, so Max grows by minStep; at a max of 980 it
            // grows by 10. Once Max reaches maxIndex nothing changes.
            if (XVisibleRange.Max < maxIndex)
            {
                if ((maxIndex - XVisibleRange.Max) < maxStep)       // 防止继续缩小
                {
                    XVisibleRange = new IndexRange(XVisibleRange.Min, XVisibleRange.Max + minStep);
                }
                else
                {
                    XVisibleRange = new IndexRange(XVisibleRange.Min, XVisibleRange.Max + maxStep);
                }
            }
        }

        /// <summary>
        /// 重设K线图中标记的数据
        /// </summary>
        private void ResetToolTipObj()
        {
            // 若光标手动移动，则按光标移动的实际时间刷新，否则，按最后一根刷新
            if (!EnableCursorModifier)
            {
                // When the last bar's time is not in the dictionary, as right after an
                // unsubscribe, CalcTooltipData leaves the tooltip unchanged.
                CalcTooltipData(lastKline.time);
            }
        }

        #region 切换CodeID与时间类型
        /// <summary>
        /// 切换指定的CodeID
        /// </summary>
        /// <param name="codeID"></param>
        public void ChangeCodeIDExecute(CodeID codeID)
        {
            // The old subscription must be removed while CurCodeID still holds the old code,
            // because UnSubscribeKLine unsubscribes by that code; the current interval and
            // settings carry over to the new contract.
            UnSubscribeKLine(CurCodeID, TimeType);   // 取消上一合约K线订阅
            CurCodeID = codeID;
            InitCreateChart(TimeType);
            SubscribeKLine(CurCodeID, TimeType, commoditySettings);       // 订阅当前合约K线

            if (CodeIDChanged != null)
                CodeIDChanged(this, null);
        }

        private void ChangeTimeTypeExecute(TimeType tType)
        {
            // Unsubscribes under the old interval before TimeType changes, for the same reason as
            // in ChangeCodeIDExecute. The new interval is then saved into the settings and written
            // to the file InitData loaded, so the next InitData for this uid starts on it.
            UnSubscribeKLine(CurCodeID, TimeType);
            TimeType = tType;
            InitCreateChart(TimeType);
            SubscribeKLine(CurCodeID, TimeType, commoditySettings);       // 订阅当前合约K线

            //切换后，把修改的时间类型保存到文件。
            if (commoditySettings != null)
            {
                SetCsTimeType(commoditySettings, tType);
                Serializer.XmlSerializerToFile<SELREREX.TradePeak.Models.Settings.CommoditySettingsEntity>(commoditySettings, commoditySettingsFile);
            }

            if (TimeTypeChanged != null)
                TimeTypeChanged(this, null);
        }

        /// <summary>
        /// 将修改的时间类型应用到合约设置文件
        /// </summary>
        /// <param name="commoditySettings"></param>
        /// <param name="tType"></param>
        private void SetCsTimeType(SELREREX.TradePeak.Models.Settings.CommoditySettingsEntity commoditySettings, TimeType tType)
        {
            // Reverse of CsTimeTypeToTimeType: day, week and month set only the big type and keep
            // the stored second and minute selections, and unlisted values leave the settings as
            // they were. For example, M15 saves Minute plus M15, which CsTimeTypeToTimeType reads
            // back as TIME_TYPE_M15.
            switch (tType)
            {
                case TimeType.TIME_TYPE_TICK:
                    commoditySettings.TimeBigType = TimeBigType.Second;
                    commoditySettings.SelectedSecondType = SecondType.T1;
                    break;
                case TimeType.TIME_TYPE_S10:
                    commoditySettings.TimeBigType = TimeBigType.Second;
                    commoditySettings.SelectedSecondType = SecondType.S10;
                    break;
                case TimeType.TIME_TYPE_M1:
                    commoditySettings.TimeBigType = TimeBigType.Minute;
                    commoditySettings.SelectedMinuteType = MinuteType.M1;
                    break;
                case TimeType.TIME_TYPE_M5:
                    commoditySettings.TimeBigType = TimeBigType.Minute;
                    commoditySettings.SelectedMinuteType = MinuteType.M5;
                    break;
                case TimeType.TIME_TYPE_M15:
                    commoditySettings.TimeBigType = TimeBigType.Minute;
                    commoditySettings.SelectedMinuteType = MinuteType.M15;
                    break;
                case TimeType.TIME_TYPE_M30:
                    commoditySettings.TimeBigType = TimeBigType.Minute;
                    commoditySettings.SelectedMinuteType = MinuteType.M30;
                    break;
                case TimeType.TIME_TYPE_M60:
                    commoditySettings.TimeBigType = TimeBigType.Minute;
                    commoditySettings.SelectedMinuteType = MinuteType.M60;
                    break;
                case TimeType.TIME_TYPE_M240:
                    commoditySettings.TimeBigType = TimeBigType.Minute;
                    commoditySettings.SelectedMinuteType =MinuteType.M240;
                    break;
                case TimeType.TIME_TYPE_DAY:
                    commoditySettings.TimeBigType = TimeBigType.Day;
                    break;
                case TimeType.TIME_TYPE_WEEK:
                    commoditySettings.TimeBigType = TimeBigType.Week;
                    break;
                case TimeType.TIME_TYPE_MON:
                    commoditySettings.TimeBigType = TimeBigType.Month;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// K线图切换CodeID后，需要发送联动指令
        /// </summary>
        public void SendCodeId()
        {
            // Re-sends the base class's current ganged message; when GetGangedMsg returns null,
            // nothing is sent.
            var cid = GetGangedMsg();
            if (cid == null)
                return;
            SendGangedMsg(cid);
        }

        /// <summary>
        /// Handed to the market data center for each subscription; its identity is the token
        /// compared in OnKline, and it holds the view model so pushed bars reach it.
        /// </summary>
        internal class KlineCallback : ICallbackKLine
        {
            private KLineChartViewModel kLineVm;

            public KlineCallback(KLineChartViewModel viewModel)
            {
                this.kLineVm = viewModel;
            }

            public void OnKLines(List<KLine> kLines)
            {
                // Pushed bars are queued onto the UI dispatcher; OnKline queues the merge once
                // more on the same dispatcher, where the token check runs.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    kLineVm.OnKline(kLines, this);
                }));
            }
        }
    }
}
