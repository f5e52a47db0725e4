/*
 * Data holders shared with native trading logic: conditional orders, order monitoring settings and
 * records, condition definitions, model strategy trades, and price and position adjustment
 * settings. Every bool property carries MarshalAs(UnmanagedType.U1) on its getter return and
 * setter parameter, so it crosses the native boundary as a single byte. ConditionOrder,
 * MonitorParam, MonitorItem and ModelTradingData are marked Serializable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CppBllWrapper
{
    using FutureBiz;
    /// <summary>
    /// Bundles a trigger price, the comparison flag greateThan and the order parameters in
    /// placeOrder; nothing in this class checks the trigger.
    /// </summary>
    [Serializable]
    public class ConditionOrder
    {
        // 请求编号
        public string orderNo { get; set; }
        // 触发价格
        public double triggerPrice { get; set; }
        // 下单参数
        public FutureBiz.PlaceOrder placeOrder { get; set; }
        // 条件单状态
        public ConditionOrderStatus status { get; set; }

        public bool greateThan { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        // 条件单的条件类型 
        public ConditionOrderType type { get; set; }

        // 条件单描述
        public string triggerConditionDescription { get; set; }

        /// <summary>
        /// commitTime and triggerTime are plain int values, and their time base is set by whatever
        /// code fills them.
        /// </summary>
        public int commitTime { get; set; }
        public int triggerTime { get; set; }
    };
    /// <summary>
    /// Settings for order monitoring: on/off switches paired with numeric delays and offsets. Each
    /// value is only a parameter here, and nothing in this class applies it.
    /// </summary>
    [Serializable]
    public class MonitorParam
    {
        #region 同步数据太多了，临时作为一个全局变量，用于条件单处理时获取
        // 价格最小跳动点
        public double priceTick;
        #endregion
        /// <summary>
        /// Spelled enalbe; any code that refers to this property by name must use that spelling.
        /// </summary>
        public bool enalbe { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public bool unfilledCancel { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// cancelDelay and supplementDelay are uint, so they cannot hold negative delays, while the
        /// price offsets are signed int.
        /// </summary>
        public uint cancelDelay { get; set; }

        public bool priceOffset { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public int offset { get; set; }

        public bool stopProfit { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public int stopProfitPriceOffset { get; set; }

        public bool stopLose { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public int stopLosePriceOffset { get; set; }

        public int executePriceOffset { get; set; }

        public bool anyPrice { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public bool suplementOrder { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public uint supplementDelay { get; set; }

        public int suplementPriceOffset { get; set; }
    };

    /// <summary>
    /// One monitored order with its entry, stop-loss, stop-profit and average prices; finished is a
    /// plain flag that this class never sets itself.
    /// </summary>
    [Serializable]
    public class MonitorItem
    {
        // 交易单Id
        public string id { get; set; }
        // 委托开始时间
        public int startTime { get; set; }
        // 标记是否处理完成 
        public bool finished { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        // 委托单
        public Order order { get; set; }
        // 委托价
        public double openPrice { get; set; }
        // 止损价
        public double stopLostPrice { get; set; }
        // 止盈价
        public double stopProfitPrice { get; set; }
        // 平均价
        public double coverPrice { get; set; }
        // 当前持仓盈利
        public double profit { get; set; }
        // 备注
        public string comment { get; set; }
        // 操作提示
        public string operating { get; set; }
        // 操作时间
        public int triggerTime { get; set; }
    };
    
    /// <summary>
    /// 条件参数值定义
    /// </summary>
    public class ConditionParamValue
    {
        /// <summary>
        /// 参数类型
        /// </summary>
        public ConditionParamType type { get; set; }
        /// <summary>
        /// 参数值的字符串表达式
        /// </summary>
        public string value { get; set; }
    }
    /// <summary>
    /// 条件数据结构定义
    /// </summary>
    public class ConditionData
    {
        /// <summary>
        /// 条件类型
        /// </summary>
        public ConditionType condType { get; set; }
        /// <summary>
        /// 条件参数列表
        /// </summary>
        public List<ConditionParamValue> paramList { get; set; }
        /// <summary>
        /// 大于或小于 
        /// </summary>
        public bool greate { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    };


    /// <summary>
    /// Record of one strategy-generated trade; filledVolume is kept apart from volume so that a
    /// partly filled trade shows how much of its requested size has been done.
    /// </summary>
    [Serializable]
    public class ModelTradingData
    {
        public string strategyId { get; set; } // 策略编号 

        public TradeAccountID tradeAccId { get; set; } // 交易账号

        public string code { get; set; } //合约字符串 

        public ModelTradingStatus status { get; set; } //策略单状态，未触发，已触发，已报 ，部成，全成 

        public string source { get; set; } //指标来源，用于展示 

        public FutureBiz.Direct direct { get; set; } //操作类型，于=买开，卖开，买平，卖平 

        public FutureBiz.PositionType psType { get; set; } //持仓类型，用于平仓时选择平今，平昨 

        public int volume { get; set; } //下单量 

        public int filledVolume { get; set; } //成交量 

        public System.DateTime starTime { get; set; } //该策略下达时间 

        public System.DateTime finishTime { get; set; } //该策略交易完成时间 

        public string orderNo { get; set; } //报单编号 

        public double orderPrice { get; set; } //委托价格

    };

    //杠杆交易辅助
    public class EntrustAssistant
    { 
        //委托设置
        public bool enable { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        //未成交撤单
        public bool unfilledCancel { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        //撤单延时
        public int cancelDelay { get; set; }
        //委托价随价格档位变动
        public bool priceOffset { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        //档位变动值
        public int offset { get; set; }
    };


    //杠杆交易价格选项
    public class TradeOffset
    { 
        //交易价格方式
        public int AppointPriceOffset { get; set; }
        /// <summary>
        /// Each price choice has its own offset field; priceOffsetType names which kind applies,
        /// but this class does not choose among them itself.
        /// </summary>
        public int OpponentPriceOffset { get; set; }
        public int HangingunitPriceOffset { get; set; }
        public int LatestPriceOffset { get; set; }
        public PriceOffsetType priceOffsetType { get; set; }
    };
    //报单交易参数设置
    public class TradeSettingParam
    {
        //交易价格方式
        public TradeOffset tradeOffset{ get; set; }
        //杠杆委托辅助
        public EntrustAssistant entrustAssistant{get;set;}

        //杠杆交易规则
        public ModeOrderTradeRule modelOraderTradeRule {get;set;}
    }

    //杠杆交易杠杆交易价格选项
    public class AdjustPositionPara
    { 
        //仓位调整方式的参数(传表达式)
        public string AdjustOffset { get; set; }
        /// <summary>
        /// AddOffset and ReduceOffset are separate ints for increasing and reducing a position,
        /// next to the expression string AdjustOffset; nothing in this class parses or validates
        /// that expression.
        /// </summary>
        public int AddOffset { get;  set; }
        public int ReduceOffset { get; set; }
        public AdjustModelType adjustModelType { get; set; }
        public AdjustPositionType adjustPositionType { get; set; }
    };
}
