/*
 * Bindable chart settings: a bar period family with second or minute sub-choices and an optional N
 * value, a sample count, and a time range given either as N units back or as start and end dates.
 * Numeric getters return a default in place of stored values of zero or below. The label-to-enum
 * dictionaries are built lazily on first read. Setters whose fields feed IsNValue or NTypeText
 * also raise notices for those computed properties, so bound views stay current.
 */
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Models.Settings
{
    /// <summary>
    /// 图表设置对象
    /// </summary>
    public class CommoditySettingsEntity : ObservableEntity
    {
        #region 字段
        private TimeBigType timeBigType;
        private SecondType selectedSecondType;
        private MinuteType selectedMinuteType;

        private int timeTypeValue;
        private int sampleNum;

        private int sinceTime;

        private bool enableEndDate;
        private RangeType rangeType;

        private SerializableDictionary<string, SecondType> secondTypes;

        private SerializableDictionary<string, MinuteType> minuteTypes;

        private SerializableDictionary<string, TimeBigType> sinceTimeTypes;

        private TimeBigType sinceTimeType = TimeBigType.Day;

        /// <summary>
        /// Both dates read DateTime.Today when the object is constructed, so a new instance spans
        /// that single day until the dates are set.
        /// </summary>
        private System.DateTime startDate = System.DateTime.Today;

        private System.DateTime endDate = System.DateTime.Today;


        #endregion

        public CommoditySettingsEntity()
        {
            // The starting period is Day with N=1; the second and minute sub-choices keep their
            // enum default values.
            timeBigType = TimeBigType.Day;
            timeTypeValue = 1;
        }

        #region 属性


        /// <summary>
        /// Also raises IsNValue and NTypeText because both are computed from timeBigType; without
        /// them, a bound N input and its unit label would not refresh when the period family
        /// changes.
        /// </summary>
        public TimeBigType TimeBigType { get { return timeBigType; } set { timeBigType = value; RaisePropertyChanged("TimeBigType"); RaisePropertyChanged("IsNValue"); RaisePropertyChanged("NTypeText"); } }

        /// <summary>
        /// 选择的秒数类型
        /// </summary>
        public SecondType SelectedSecondType { get { return selectedSecondType; } set { selectedSecondType = value; RaisePropertyChanged("SelectedSecondType"); RaisePropertyChanged("IsNValue"); } }
        /// <summary>
        /// Like SelectedSecondType, it re-raises IsNValue, because whether N applies depends on the
        /// current minute choice.
        /// </summary>
        public MinuteType SelectedMinuteType { get { return selectedMinuteType; } set { selectedMinuteType = value; RaisePropertyChanged("SelectedMinuteType"); RaisePropertyChanged("IsNValue"); } }


        /// <summary>
        /// 按时间计算行情时N秒或者N分钟类型的N的数值
        /// </summary>
        public int TimeTypeValue
        {
            get
            {
                // Stored values of zero or below read back as 1, while the raw value is still
                // stored. Example: setting -5 stores -5, but the getter returns 1.
                if (timeTypeValue <= 0) return 1;
                return timeTypeValue;
            }
            set
            {
                timeTypeValue = value;
                RaisePropertyChanged("TimeTypeValue");
            }
        }


        public bool IsNValue
        {
            get
            {
                // True only for the custom N cases: the Second family with SN, or the Minute
                // family with MN. Any other family, such as Day, gives false whatever the
                // sub-choices hold.
                return ((((timeBigType == TimeBigType.Second) && (selectedSecondType == SecondType.SN)) ||
                        ((timeBigType == TimeBigType.Minute) && (selectedMinuteType == MinuteType.MN))));
            }

        }

        public string NTypeText
        {
            get
            {
                // Every family other than Second, Day included, gets the minute label.
                if (timeBigType == TimeBigType.Second) return "秒";
                else
                {
                    return "分钟";
                }
            }
        }
        /// <summary>
        /// 初始化样本点数
        /// </summary>
        public int SampleNum
        {
            get
            {
                // Zero or below reads back as 3000, so a new instance, whose field is 0, reports
                // 3000 samples.
                if (sampleNum <= 0) return 3000;
                return sampleNum;
            }
            set
            {
                sampleNum = value;
                RaisePropertyChanged("SampleNum");
            }
        }

        public TimeBigType SinceTimeType
        {
            get
            {
                return sinceTimeType;
            }
            set { sinceTimeType = value; RaisePropertyChanged("SinceTimeType"); }
        }
        /// <summary>
        /// 按时间计算行情时N天以来之类的N
        /// </summary>
        public int SinceTime
        {
            get
            {
                // Zero or below reads back as 1. For example, SinceTime 0 with SinceTimeType Day
                // reads as 1.
                if (sinceTime <= 0) return 1;
                return sinceTime;
            }
            set
            {
                sinceTime = value;
                RaisePropertyChanged("SinceTime");
            }
        }


        /// <summary>
        /// 按时间范围计算行情的开始时间
        /// </summary>
        public System.DateTime StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
                RaisePropertyChanged("StartDate");
            }
        }

        /// <summary>
        /// 按时间范围计算行情的结束时间
        /// </summary>
        public System.DateTime EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
                RaisePropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// 按时间范围计算行情时的结束时间是否启用
        /// </summary>
        public bool EnableEndDate
        {
            get
            {
                return enableEndDate;
            }
            set
            {
                enableEndDate = value;
                RaisePropertyChanged("EnableEndDate");
            }
        }


        /// <summary>
        /// 计算行情的范围类型
        /// </summary>
        public RangeType RangeType
        {
            get
            {
                return rangeType;
            }
            set
            {
                rangeType = value;
                RaisePropertyChanged("RangeType");
            }
        }

        public SerializableDictionary<string, SecondType> SecondTypes
        {
            get
            {
                // Builds the default label-to-enum table on first read and caches it. If a setter
                // assigns null, the next read builds the defaults again rather than returning
                // null.
                return secondTypes ?? (secondTypes = new SerializableDictionary<string, SecondType>
                {
                    {"1 Tick",SecondType.T1},
                    {"10 秒",SecondType.S10},
                    {"N 秒",SecondType.SN},
                });
            }
            set
            {
                secondTypes = value;
                RaisePropertyChanged("SecondTypes");
            }
        }
        /// <summary>
        /// 分钟类型集合
        /// </summary>
        public SerializableDictionary<string, MinuteType> MinuteTypes
        {
            get
            {
                // Same lazy build as SecondTypes. The N entry maps to MN, the choice that makes
                // IsNValue true in the Minute family.
                return minuteTypes ?? (minuteTypes = new SerializableDictionary<string, MinuteType>()
                {
                    {"1 分钟",MinuteType.M1},
                    {"5 分钟",MinuteType.M5},
                    {"15 分钟",MinuteType.M15},
                    {"30 分钟",MinuteType.M30},
                    {"60 分钟",MinuteType.M60},
                    {"240 分钟",MinuteType.M240},
                    {"N 分钟",MinuteType.MN},
                });
            }
            set
            {
                minuteTypes = value;
                RaisePropertyChanged("MinuteTypes");
            }
        }


        public SerializableDictionary<string, TimeBigType> SinceTimeTypes
        {
            get
            {
                // Offers only Day, Week, Month and Year as since-units, built once and cached like
                // the other tables.
                return sinceTimeTypes ??
                       (sinceTimeTypes = new SerializableDictionary<string, TimeBigType>()
                       {
                           {"天以来",TimeBigType.Day},
                           {"周以来",TimeBigType.Week},
                           {"月以来",TimeBigType.Month},
                           {"年以来",TimeBigType.Year}
                       });
            }
            set
            {
                sinceTimeTypes = value;
                RaisePropertyChanged("SinceTimeTypes");
            }
        }
        #endregion


    }
}
