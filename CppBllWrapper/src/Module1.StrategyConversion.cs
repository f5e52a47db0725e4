/*
 * Converts values between the native SelvoZa, Strategy and FutureBiz types and the managed
 * CppBllWrapper types in both directions, for order rules, condition orders, monitor settings,
 * K-lines, trade ticks and time values. The enum converters come in mirrored pairs. A value a
 * converter does not list becomes that enum's Unknown member, except the price-offset converters,
 * which fall back to anyprice. Methods that take a native destination pointer d fill or reset what
 * it points at and return the same pointer, so calls can be nested. Methods that read native data
 * build a new managed object from its fields. Several methods read raw memory at fixed byte
 * offsets and treat stored addresses as 32-bit ints, so they depend on the native struct layout.
 */
using System;
using System.Runtime.CompilerServices;
using CppBllWrapper.FutureBiz;
using CppBllWrapper;

using Strategy = SelvoZa.Strategy;
using FutureBiz = SelvoZa.FutureBiz;


partial class Module1
{
    /// <summary>
    /// Reads the container as two 32-bit addresses: the first element at byte 0 and the end at byte
    /// 4. The distance between them, shifted right by 5, gives the count of 32-byte elements. For
    /// example, begin 0x1000 and end 0x1060 are 96 bytes apart, so the count is 3. Each element is
    /// passed to bom in order.
    /// </summary>
    internal static unsafe CppBllWrapper.FutureBiz.BidAsk[] bon(std.kf* bidAsks)
    {
        uint i;
        int first = *(int*)bidAsks;
        // The array is sized from the addresses read once here. The loop bound below re-reads both
        // addresses, so the two counts agree only while the native container is unchanged.
        int count = (*(int*)((sbyte*)bidAsks + 4) - first) >> 5;
        CppBllWrapper.FutureBiz.BidAsk[] result = new CppBllWrapper.FutureBiz.BidAsk[count];
        int offset = 0;
        // The loop bound is recomputed from memory on each pass. The uint cast makes a negative
        // distance a very large bound instead of an empty loop.
        for (i = 0; i < (uint)((*(int*)((sbyte*)bidAsks + 4) - first) >> 5); i++)
        {
            // The element address is begin plus a byte offset that grows by 32 per step. Element 2
            // of the example above is at 0x1000 + 64 = 0x1040.
            SelvoZa.BidAsk* item = (SelvoZa.BidAsk*)(offset + first);
            result[i] = bom(item);
            offset += 32;
            // Begin is re-read after each element, so the next address is computed from the
            // current begin value.
            first = *(int*)bidAsks;
        }
        // When begin equals end, count is 0 and a zero-length array is returned.
        return result;
    }

    /// <summary>
    /// 下单规则枚举类型
    /// </summary>
    internal static CppBllWrapper.FutureBiz.PlaceOrderRuleType bop(SelvoZa.PlaceOrderRuleType ruleType)
    {
        // Maps the six named native rule kinds one to one onto the managed members of the same
        // name.
        switch (ruleType)
        {
            case SelvoZa.PlaceOrderRuleType.UserDefVolume:
                return CppBllWrapper.FutureBiz.PlaceOrderRuleType.UserDefVolume;
            case SelvoZa.PlaceOrderRuleType.FixedCapitalRatio:
                return CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedCapitalRatio;
            case SelvoZa.PlaceOrderRuleType.FixedAmount:
                return CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedAmount;
            case SelvoZa.PlaceOrderRuleType.FixedOriginal:
                return CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedOriginal;
            case SelvoZa.PlaceOrderRuleType.MarketValue:
                return CppBllWrapper.FutureBiz.PlaceOrderRuleType.MarketValue;
            case SelvoZa.PlaceOrderRuleType.Lever:
                return CppBllWrapper.FutureBiz.PlaceOrderRuleType.Lever;
            default:
                // Native Unknown and any value not listed above both come back as managed Unknown.
                return CppBllWrapper.FutureBiz.PlaceOrderRuleType.Unknown;
        }
    }
    /// <summary>
    /// Mirror of bop. For each of the six named kinds, bop(boq(x)) gives back x. Every other value
    /// becomes native Unknown.
    /// </summary>
    internal static SelvoZa.PlaceOrderRuleType boq(CppBllWrapper.FutureBiz.PlaceOrderRuleType ruleType)
    {
        switch (ruleType)
        {
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.UserDefVolume:
                return SelvoZa.PlaceOrderRuleType.UserDefVolume;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedCapitalRatio:
                return SelvoZa.PlaceOrderRuleType.FixedCapitalRatio;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedAmount:
                return SelvoZa.PlaceOrderRuleType.FixedAmount;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedOriginal:
                return SelvoZa.PlaceOrderRuleType.FixedOriginal;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.MarketValue:
                return SelvoZa.PlaceOrderRuleType.MarketValue;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.Lever:
                return SelvoZa.PlaceOrderRuleType.Lever;
            default:
                return SelvoZa.PlaceOrderRuleType.Unknown;
        }
    }

    /// <summary>
    /// 下单规则结构体对象
    /// </summary>
    internal static unsafe CppBllWrapper.FutureBiz.PlaceOrderRule bor(SelvoZa.PlaceOrderRule* rule)
    {
        // Builds a new managed rule. The numeric value is copied unchanged, and the kind is mapped
        // with the same table as bop.
        CppBllWrapper.FutureBiz.PlaceOrderRule rul = new CppBllWrapper.FutureBiz.PlaceOrderRule();
        rul.value = rule->value;
        switch (rule->ruleType)
        {
            case SelvoZa.PlaceOrderRuleType.UserDefVolume:
                rul.type = CppBllWrapper.FutureBiz.PlaceOrderRuleType.UserDefVolume;
                break;
            case SelvoZa.PlaceOrderRuleType.FixedCapitalRatio:
                rul.type = CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedCapitalRatio;
                break;
            case SelvoZa.PlaceOrderRuleType.FixedAmount:
                rul.type = CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedAmount;
                break;
            case SelvoZa.PlaceOrderRuleType.FixedOriginal:
                rul.type = CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedOriginal;
                break;
            case SelvoZa.PlaceOrderRuleType.MarketValue:
                rul.type = CppBllWrapper.FutureBiz.PlaceOrderRuleType.MarketValue;
                break;
            case SelvoZa.PlaceOrderRuleType.Lever:
                rul.type = CppBllWrapper.FutureBiz.PlaceOrderRuleType.Lever;
                break;
            default:
                rul.type = CppBllWrapper.FutureBiz.PlaceOrderRuleType.Unknown;
                break;
        }
        return rul;
    }
    /// <summary>
    /// Fills the caller's native rule in place. The value comes from the managed rule, and the kind
    /// is mapped with the same table as boq, so unlisted kinds are stored as Unknown. It returns d
    /// for nesting.
    /// </summary>
    internal static unsafe SelvoZa.PlaceOrderRule* bos(SelvoZa.PlaceOrderRule* d, CppBllWrapper.FutureBiz.PlaceOrderRule rule)
    {
        // This zero store is replaced by rule.value on the next line, so value ends up equal to
        // the managed value.
        d->value = 0;
        d->value = rule.value;
        SelvoZa.PlaceOrderRuleType f;
        switch (rule.type)
        {
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.UserDefVolume:
                f = SelvoZa.PlaceOrderRuleType.UserDefVolume;
                break;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedCapitalRatio:
                f = SelvoZa.PlaceOrderRuleType.FixedCapitalRatio;
                break;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedAmount:
                f = SelvoZa.PlaceOrderRuleType.FixedAmount;
                break;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.FixedOriginal:
                f = SelvoZa.PlaceOrderRuleType.FixedOriginal;
                break;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.MarketValue:
                f = SelvoZa.PlaceOrderRuleType.MarketValue;
                break;
            case CppBllWrapper.FutureBiz.PlaceOrderRuleType.Lever:
                f = SelvoZa.PlaceOrderRuleType.Lever;
                break;
            default:
                f = SelvoZa.PlaceOrderRuleType.Unknown;
                break;
        }
        
        d->ruleType = f;
        return d;
    }
    /// <summary>
    /// Resets only the numeric value to 0. ruleType keeps whatever the memory already held, so set
    /// it before reading it.
    /// </summary>
    internal static unsafe SelvoZa.PlaceOrderRule* bot(SelvoZa.PlaceOrderRule* d)
    {
        d->value = 0;
        return d;
    }


    #region using 条件单相关
    /// <summary>
    /// Three native statuses have managed equivalents. Any other native status returns Unknown
    /// after the switch.
    /// </summary>
    internal static ConditionOrderStatus boz(Strategy.ConditionOrderStatus stat)
    {
        switch (stat)
        {
            case Strategy.ConditionOrderStatus.Activate:
                return ConditionOrderStatus.Activate;
            case Strategy.ConditionOrderStatus.Cancelled:
                return ConditionOrderStatus.Cancelled;
            case Strategy.ConditionOrderStatus.Completed:
                return ConditionOrderStatus.Completed;
            default:
                break;
        }
        return ConditionOrderStatus.Unknown;
    }
    /// <summary>
    /// Mirror of boz. Activate, Cancelled and Completed map back by name, and everything else
    /// becomes Strategy Unknown.
    /// </summary>
    internal static Strategy.ConditionOrderStatus bpa(ConditionOrderStatus stat)
    {
        switch (stat)
        {
            case ConditionOrderStatus.Activate:
                return Strategy.ConditionOrderStatus.Activate;
            case ConditionOrderStatus.Cancelled:
                return Strategy.ConditionOrderStatus.Cancelled;
            case ConditionOrderStatus.Completed:
                return Strategy.ConditionOrderStatus.Completed;
            default:
                break;
        }
        return Strategy.ConditionOrderStatus.Unknown;
    }
    /// <summary>
    /// The native names carry a ConditionOrderType_ prefix that the managed names drop. Native
    /// Unknown shares the default branch and becomes managed Unknown.
    /// </summary>
    internal static ConditionOrderType bpb(Strategy.ConditionOrderType corderType)
    {
        switch (corderType)
        {
            case Strategy.ConditionOrderType.ConditionOrderType_Normal:
                return ConditionOrderType.Normal;
            case Strategy.ConditionOrderType.ConditionOrderType_Traceked:
                return ConditionOrderType.Traceked;
            case Strategy.ConditionOrderType.Unknown:
                default:
                break;
        }
        return ConditionOrderType.Unknown;
    }
    /// <summary>
    /// Mirror of bpb. Normal and Traceked gain the native prefix, and Unknown or any unlisted value
    /// becomes native Unknown.
    /// </summary>
    internal static Strategy.ConditionOrderType bpc(ConditionOrderType corderType)
    {
        switch (corderType)
        {
            case ConditionOrderType.Normal:
                return Strategy.ConditionOrderType.ConditionOrderType_Normal;
            case ConditionOrderType.Traceked:
                return Strategy.ConditionOrderType.ConditionOrderType_Traceked;
            case ConditionOrderType.Unknown:
            default:
                break;
        }
        return Strategy.ConditionOrderType.Unknown;
    }
    /// <summary>
    /// Copies a native order from A_0 into d piece by piece at fixed byte offsets. The blocks at 0,
    /// 24, 140 and 164 are each passed to euy with the matching source block. The block at 48 goes
    /// to boa, and the 32-bit int at 136 is copied directly. The offsets must match the native
    /// PlaceOrder layout, or fields will be mixed.
    /// </summary>
    internal static unsafe FutureBiz.PlaceOrder* bpf(FutureBiz.PlaceOrder* d, FutureBiz.PlaceOrder* A_0)
    {
        euy((std.bl*)d, (std.bl*)A_0);
        euy((std.bl*)(((sbyte*)d + 24)), (std.bl*)(((sbyte*)A_0 + 24)));
        boa((SelvoZa.FutureBiz.PlaceOrderData*)(((sbyte*)d + 48)), (SelvoZa.FutureBiz.PlaceOrderData*)(((sbyte*)A_0 + 48)));
        *(int*)(((sbyte*)d + 136)) = *(int*)(((sbyte*)A_0 + 136));
        euy((std.bl*)(((sbyte*)d + 140)), (std.bl*)(((sbyte*)A_0 + 140)));
        euy((std.bl*)(((sbyte*)d + 164)), (std.bl*)(((sbyte*)A_0 + 164)));
        return d;
    }
    /// <summary>
    /// bpi runs first so that every field has a defined value before copying. Each field is then
    /// copied by name. cancelDelay and supplementDelay are narrowed with an explicit int cast, so
    /// managed values outside the int range do not carry over unchanged.
    /// </summary>
    internal static unsafe Strategy.MonitorParam* bph(Strategy.MonitorParam* d, CppBllWrapper.MonitorParam param)
    {
        bpi(d);
        d->enalbe = param.enalbe;
        d->unfilledCancel = param.unfilledCancel;
        d->cancelDelay = (int)param.cancelDelay;
        d->priceOffset = param.priceOffset;
        d->offset = param.offset;
        d->stopProfit = param.stopProfit;
        d->stopProfitPriceOffset = param.stopProfitPriceOffset;
        d->stopLose = param.stopLose;
        d->stopLosePriceOffset = param.stopLosePriceOffset;
        d->executePriceOffset = param.executePriceOffset;
        d->anyPrice = param.anyPrice;
        d->suplementOrder = param.suplementOrder;
        d->supplementDelay = (int)param.supplementDelay;
        d->suplementPriceOffset = param.suplementPriceOffset;
        d->priceTick = param.priceTick;
        return d;
    }
    /// <summary>
    /// Sets every field that bph writes to false or 0, including priceTick as 0.0. It returns d, so
    /// bph can start from this state.
    /// </summary>
    internal static unsafe Strategy.MonitorParam* bpi(Strategy.MonitorParam* d)
    {
        d->enalbe = false;
        d->unfilledCancel = false;
        d->cancelDelay = 0;
        d->priceOffset = false;
        d->offset = 0;
        d->stopProfit = false;
        d->stopProfitPriceOffset = 0;
        d->stopLose = false;
        d->stopLosePriceOffset = 0;
        d->executePriceOffset = 0;
        d->anyPrice = false;
        d->suplementOrder = false;
        d->supplementDelay = 0;
        d->suplementPriceOffset = 0;
        d->priceTick = 0.0;
        return d;
    }
    /// <summary>
    /// Returns whole milliseconds since 1970-01-01 00:00. The DateTime Kind is not used, and the
    /// long cast drops fractions toward zero. For example, 1970-01-02 00:00 gives 86,400,000. This
    /// base is eight hours earlier than the base bpr uses, so bpr(bpl(t) / 1000) returns t plus 8
    /// hours.
    /// </summary>
    internal static long bpl(DateTime _time)
    {
        DateTime dateTime1 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        DateTime dateTime2 = dateTime1;
        return (long)(_time - dateTime2).TotalMilliseconds;
    }
    /// <summary>
    /// TbFuture, CTP, Femas and Simulation map to their native connection constants. Unknown and
    /// any unlisted value become CONNECT_UNKNOWN.
    /// </summary>
    internal static SelvoZa.ConnectType bpm(ConnectTypeClr _ConnectType)
    {
        switch (_ConnectType)
        {
            case ConnectTypeClr.TbFuture:
                return SelvoZa.ConnectType.CONNECT_TB;
            case ConnectTypeClr.CTP:
                return SelvoZa.ConnectType.CONNECT_CTP;
            case ConnectTypeClr.Femas:
                return SelvoZa.ConnectType.CONNECT_FEMAS;
            case ConnectTypeClr.Simulation:
                return SelvoZa.ConnectType.CONNECT_SIMU;
            case ConnectTypeClr.Unknown:
            default:
                break;
        }
        return SelvoZa.ConnectType.CONNECT_UNKNOWN;
    }

    #endregion

    #region using 行情相关

    /// <summary>
    /// Maps each of the twelve native periods, from UnkownTimeType through MON1, to the managed
    /// member of the same name. The default branch also gives UnkownTimeType.
    /// </summary>
    internal static TimeType bpp(SelvoZa.TimeType timeType)
    {
        switch (timeType)
        {
            case SelvoZa.TimeType.UnkownTimeType:
                return CppBllWrapper.TimeType.UnkownTimeType;
            case SelvoZa.TimeType.S1:
                return CppBllWrapper.TimeType.S1;
            case SelvoZa.TimeType.S10:
                return CppBllWrapper.TimeType.S10;
            case SelvoZa.TimeType.M1:
                return CppBllWrapper.TimeType.M1;
            case SelvoZa.TimeType.M5:
                return CppBllWrapper.TimeType.M5;
            case SelvoZa.TimeType.M15:
                return CppBllWrapper.TimeType.M15;
            case SelvoZa.TimeType.M30:
                return CppBllWrapper.TimeType.M30;
            case SelvoZa.TimeType.H1:
                return CppBllWrapper.TimeType.H1;
            case SelvoZa.TimeType.H4:
                return CppBllWrapper.TimeType.H4;
            case SelvoZa.TimeType.D1:
                return CppBllWrapper.TimeType.D1;
            case SelvoZa.TimeType.W1:
                return CppBllWrapper.TimeType.W1;
            case SelvoZa.TimeType.MON1:
                return CppBllWrapper.TimeType.MON1;
            default:
                break;
        }
        return CppBllWrapper.TimeType.UnkownTimeType;
    }
    /// <summary>
    /// Mirror of bpp, with the same twelve members mapped back by name and the same UnkownTimeType
    /// fallback.
    /// </summary>
    internal static SelvoZa.TimeType bpq(TimeType timeType)
    {
        switch (timeType)
        {
            case TimeType.UnkownTimeType:
                return SelvoZa.TimeType.UnkownTimeType;
            case TimeType.S1:
                return SelvoZa.TimeType.S1;
            case TimeType.S10:
                return SelvoZa.TimeType.S10;
            case TimeType.M1:
                return SelvoZa.TimeType.M1;
            case TimeType.M5:
                return SelvoZa.TimeType.M5;
            case TimeType.M15:
                return SelvoZa.TimeType.M15;
            case TimeType.M30:
                return SelvoZa.TimeType.M30;
            case TimeType.H1:
                return SelvoZa.TimeType.H1;
            case TimeType.H4:
                return SelvoZa.TimeType.H4;
            case TimeType.D1:
                return SelvoZa.TimeType.D1;
            case TimeType.W1:
                return SelvoZa.TimeType.W1;
            case TimeType.MON1:
                return SelvoZa.TimeType.MON1;
            default:
                break;
        }
        return SelvoZa.TimeType.UnkownTimeType;
    }
    /// <summary>
    /// Treats the input as seconds counted from 1970-01-01 08:00 and returns a DateTime with
    /// Unspecified kind. For example, 3600 gives 1970-01-01 09:00, and a negative input gives a
    /// time before the base.
    /// </summary>
    internal static DateTime bpr(double _time)
    {
        DateTime dateTime1 = new DateTime(1970, 1, 1, 8, 0, 0);
        return dateTime1.AddSeconds(_time);
    }
    /// <summary>
    /// Copies the bar fields one by one and converts the numeric time through bpr. The input time
    /// is therefore read as seconds from the 08:00 base.
    /// </summary>
    internal static unsafe CppBllWrapper.KLine bps(SelvoZa.KLine* kline)
    {
        CppBllWrapper.KLine kLine = new CppBllWrapper.KLine();
        DateTime dateTime;
        dateTime = bpr(kline->_time);
        kLine.time = dateTime;
        kLine.vol = kline->vol;
        kLine.openint = kline->openint;
        kLine.close = kline->close;
        kLine.open = kline->open;
        kLine.high = kline->high;
        kLine.low = kline->low;
        return kLine;
    }
    /// <summary>
    /// Same copy as the bps overload above, but it reads the bar from the kline member nested
    /// inside the code-tagged record. The time type and code ID are not used here.
    /// </summary>
    internal static unsafe CppBllWrapper.KLine bps(SelvoZa.KLineWithCodeId* kLineWithCodeId)
    {
        CppBllWrapper.KLine kLine = new CppBllWrapper.KLine();
        DateTime dateTime;
        dateTime = bpr(kLineWithCodeId->kline._time);
        kLine.time = dateTime;
        kLine.vol = kLineWithCodeId->kline.vol;
        kLine.openint = kLineWithCodeId->kline.openint;
        kLine.close = kLineWithCodeId->kline.close;
        kLine.open = kLineWithCodeId->kline.open;
        kLine.high = kLineWithCodeId->kline.high;
        kLine.low = kLineWithCodeId->kline.low;
        return kLine;
    }
    /// <summary>
    /// Reads the code-tagged bar by raw offsets. The 32-bit time type is at byte 0, the code ID at
    /// byte 4 (converted by bns), and the bar at byte 32 (converted by bps). These offsets must
    /// match the native KLineWithCodeId layout.
    /// </summary>
    internal static unsafe CppBllWrapper.KLineWithCodeId bpt(SelvoZa.KLineWithCodeId* kLineWithCodeId)
    {
        CppBllWrapper.KLineWithCodeId result = new CppBllWrapper.KLineWithCodeId();
        CppBllWrapper.KLine kLine;
        kLine = bps((SelvoZa.KLine*)(((sbyte*)kLineWithCodeId + 32)));
        result.kline = kLine;
        CppBllWrapper.CodeID codeID;
        codeID = bns((SelvoZa.CodeID*)(((sbyte*)kLineWithCodeId + 4)));
        result.codeId = codeID;
        // The int at byte 0 is cast to the native period enum and mapped with the same table as
        // bpp. An unlisted value becomes UnkownTimeType.
        switch ((SelvoZa.TimeType)(*(int*)(((sbyte*)kLineWithCodeId + 0))))
        {
            case SelvoZa.TimeType.UnkownTimeType:
                result.timeType = CppBllWrapper.TimeType.UnkownTimeType;
                break;
            case SelvoZa.TimeType.S1:
                result.timeType = CppBllWrapper.TimeType.S1;
                break;
            case SelvoZa.TimeType.S10:
                result.timeType = CppBllWrapper.TimeType.S10;
                break;
            case SelvoZa.TimeType.M1:
                result.timeType = CppBllWrapper.TimeType.M1;
                break;
            case SelvoZa.TimeType.M5:
                result.timeType = CppBllWrapper.TimeType.M5;
                break;
            case SelvoZa.TimeType.M15:
                result.timeType = CppBllWrapper.TimeType.M15;
                break;
            case SelvoZa.TimeType.M30:
                result.timeType = CppBllWrapper.TimeType.M30;
                break;
            case SelvoZa.TimeType.H1:
                result.timeType = CppBllWrapper.TimeType.H1;
                break;
            case SelvoZa.TimeType.H4:
                result.timeType = CppBllWrapper.TimeType.H4;
                break;
            case SelvoZa.TimeType.D1:
                result.timeType = CppBllWrapper.TimeType.D1;
                break;
            case SelvoZa.TimeType.W1:
                result.timeType = CppBllWrapper.TimeType.W1;
                break;
            case SelvoZa.TimeType.MON1:
                result.timeType = CppBllWrapper.TimeType.MON1;
                break;
            default:
                result.timeType = CppBllWrapper.TimeType.UnkownTimeType;
                break;
        }
        return result;
    }
    #endregion
    #region using 客户端本地条件单相关
    /// <summary>
    /// Maps the eleven managed condition kinds to their native equivalents by name. Any other
    /// value, including managed Unknown, becomes Strategy Unknown.
    /// </summary>
    internal static Strategy.ConditionType bpu(ConditionType condType)
    {

        switch (condType)
        {
            case ConditionType.GreaterOrEqual:
                return Strategy.ConditionType.GreaterOrEqual;
            case ConditionType.LessOrEqual:
                return Strategy.ConditionType.LessOrEqual;
            case ConditionType.Even:
                return Strategy.ConditionType.Even;
            case ConditionType.PointFalling:
                return Strategy.ConditionType.PointFalling;
            case ConditionType.PointRising:
                return Strategy.ConditionType.PointRising;
            case ConditionType.PriceFalling:
                return Strategy.ConditionType.PriceFalling;
            case ConditionType.PriceRising:
                return Strategy.ConditionType.PriceRising;
            case ConditionType.RetraceDySoon:
                return Strategy.ConditionType.RetraceDySoon;
            case ConditionType.CheckRiskByPrice:
                return Strategy.ConditionType.CheckRiskByPrice;
            case ConditionType.CheckRiskByProfit:
                return Strategy.ConditionType.CheckRiskByProfit;
            case ConditionType.ConditionParam:
                return Strategy.ConditionType.ConditionParam;
            default:
                break;
        }
        return Strategy.ConditionType.Unknown;
    }
    /// <summary>
    /// Maps fifteen managed parameter kinds, Unknown included, to the native members of the same
    /// name. Unlisted values also become native Unknown.
    /// </summary>
    internal static Strategy.ConditionParamType bpv(CppBllWrapper.ConditionParamType condParamType)
    {
        switch (condParamType)
        {
            case CppBllWrapper.ConditionParamType.Unknown:
                return Strategy.ConditionParamType.Unknown;
            case CppBllWrapper.ConditionParamType.LimitPrice:
                return Strategy.ConditionParamType.LimitPrice;
            case CppBllWrapper.ConditionParamType.LastPrice:
                return Strategy.ConditionParamType.LastPrice;
            case CppBllWrapper.ConditionParamType.TodayHighPrice:
                return Strategy.ConditionParamType.TodayHighPrice;
            case CppBllWrapper.ConditionParamType.TodayLowPrice:
                return Strategy.ConditionParamType.TodayLowPrice;
            case CppBllWrapper.ConditionParamType.TodayAveragePrice:
                return Strategy.ConditionParamType.TodayAveragePrice;
            case CppBllWrapper.ConditionParamType.TodayOpenPrice:
                return Strategy.ConditionParamType.TodayOpenPrice;
            case CppBllWrapper.ConditionParamType.StopLose:
                return Strategy.ConditionParamType.StopLose;
            case CppBllWrapper.ConditionParamType.StopProfit:
                return Strategy.ConditionParamType.StopProfit;
            case CppBllWrapper.ConditionParamType.CheckTime:
                return Strategy.ConditionParamType.CheckTime;
            case CppBllWrapper.ConditionParamType.CheckAccountRisk:
                return Strategy.ConditionParamType.CheckAccountRisk;
            case CppBllWrapper.ConditionParamType.RetraceDyEquity:
                return Strategy.ConditionParamType.RetraceDyEquity;
            case CppBllWrapper.ConditionParamType.Offset:
                return Strategy.ConditionParamType.Offset;
            case CppBllWrapper.ConditionParamType.Percent:
                return Strategy.ConditionParamType.Percent;
            case CppBllWrapper.ConditionParamType.Second:
                return Strategy.ConditionParamType.Second;
            default:
                break;
        }
        return Strategy.ConditionParamType.Unknown;
    }

    /// <summary>
    /// Prepares the member at byte 4 of d. It zeroes the ints at bytes 16 and 20 of that member and
    /// then calls atz with false and 0. These are the same two fields brb reads as a length and a
    /// mode value. BaseType is not touched.
    /// </summary>
    internal static unsafe Strategy.ConditionParamValue* bpx(Strategy.ConditionParamValue* d)
    {
        std.bl* str = (std.bl*)(((sbyte*)d + 4));
        *(int*)(((sbyte*)str + 16)) = 0;
        *(int*)(((sbyte*)str + 20)) = 0;
        atz(str, false, 0u);
        return d;
    }
    /// <summary>
    /// 不需要调用以下函数，直接用ConditionParamValue局部变量会自动删除；
    /// 如果用new ConditionParamValue，之后要手动delete，才会自动做以下操作
    /// </summary>
    /// <param name="d"></param>
    internal static unsafe void bpy(Strategy.ConditionParamValue* d)
    {
        // Passes the member at byte 4 to atz with true, which is the counterpart of the false call
        // in bpx. BaseType is left alone.
        atz((std.bl*)(((sbyte*)d + 4)), true, 0u);
    }
    /// <summary>
    /// Copy form of bpx. It copies BaseType, prepares d's member at byte 4 exactly as the
    /// one-argument bpx does, then passes A_0's member to ats. The start is 0, and the count is -1
    /// cast to uint, which is 4294967295.
    /// </summary>
    internal static unsafe Strategy.ConditionParamValue* bpx(Strategy.ConditionParamValue* d, Strategy.ConditionParamValue* A_0)
    {
        d->BaseType = A_0->BaseType;
        std.bl* atString = (std.bl*)(((sbyte*)d + 4));
        *(int*)(((sbyte*)atString + 16)) = 0;
        *(int*)(((sbyte*)atString + 20)) = 0;
        atz(atString, false, 0u);
        ats(atString, (std.bl*)(((sbyte*)A_0 + 4)), 0u, unchecked((uint)(-1)));
        return d;
    }

    /// <summary>
    /// Zeroes the three 32-bit ints at bytes 4, 8 and 12 of d, where the parameter list member
    /// sits. The rest of d is not written.
    /// </summary>
    internal static unsafe Strategy.ConditionData* bqa(Strategy.ConditionData* d)
    {
        std.hz* paramList = (std.hz*)(((sbyte*)d + 4));
        *(int*)(((sbyte*)paramList + 0)) = 0;
        *(int*)(((sbyte*)paramList + 4)) = 0;
        *(int*)(((sbyte*)paramList + 8)) = 0;
        return d;
    }
    /// <summary>
    /// Passes the parameter list at byte 4 to bsd. It pairs with bqa, which prepared that same
    /// member.
    /// </summary>
    internal static unsafe void bqb(Strategy.ConditionData* d)
    {
        bsd((std.hz*)(((sbyte*)d + 4)));
    }
    /// <summary>
    /// Running, Paused and Stopped map by name. The native ModelTradingStatus_Unknown and any
    /// unlisted value become managed Unknown.
    /// </summary>
    internal static unsafe ModelTradingStatus bqd(Strategy.ModelTradingStatus status)
    {
        switch (status)
        {
            case Strategy.ModelTradingStatus.Running:
                return ModelTradingStatus.Running;
            case Strategy.ModelTradingStatus.Paused:
                return ModelTradingStatus.Paused;
            case Strategy.ModelTradingStatus.Stopped:
                return ModelTradingStatus.Stopped;
            case Strategy.ModelTradingStatus.ModelTradingStatus_Unknown:
            default:
                break;
        }
        return ModelTradingStatus.Unknown;
    }
    /// <summary>
    /// Maps the five price-offset modes by name. An unlisted value becomes anyprice rather than an
    /// Unknown member, so bad input turns into a valid mode.
    /// </summary>
    internal static Strategy.PriceOffsetType bqe(PriceOffsetType condType)
    {
        switch (condType)
        {
            case PriceOffsetType.appoint:
                return Strategy.PriceOffsetType.appoint;
            case PriceOffsetType.opponent:
                return Strategy.PriceOffsetType.opponent;
            case PriceOffsetType.hangingunit:
                return Strategy.PriceOffsetType.hangingunit;
            case PriceOffsetType.latest:
                return Strategy.PriceOffsetType.latest;
            case PriceOffsetType.anyprice:
                return Strategy.PriceOffsetType.anyprice;
            default:
                break;
        }
        return Strategy.PriceOffsetType.anyprice;
    }

    /// <summary>
    /// Three trade rules map by name. UNKNOWN and any unlisted value become native UNKNOWN.
    /// </summary>
    internal static Strategy.ModeOrderTradeRule bqf(ModeOrderTradeRule condType)
    {
        switch (condType)
        {
            case ModeOrderTradeRule.AllFilledWithAssistant:
                return Strategy.ModeOrderTradeRule.AllFilledWithAssistant;
            case ModeOrderTradeRule.PartUnfilledCancel:
                return Strategy.ModeOrderTradeRule.PartUnfilledCancel;
            case ModeOrderTradeRule.PartUnfilledReOrderMarketPrice:
                return Strategy.ModeOrderTradeRule.PartUnfilledReOrderMarketPrice;
            case ModeOrderTradeRule.UNKNOWN:
            default:
                break;
        }
        return Strategy.ModeOrderTradeRule.UNKNOWN;
    }
    /// <summary>
    /// The three flags are first cleared and then set from condData. The final state of d is
    /// enable, unfilledCancel, priceOffset, cancelDelay and offset, all copied from the managed
    /// value.
    /// </summary>
    internal static unsafe Strategy.EntrustAssistant* bqh(Strategy.EntrustAssistant* d, CppBllWrapper.EntrustAssistant condData)
    {
        d->enable = false;
        d->unfilledCancel = false;
        d->priceOffset = false;
        d->enable = condData.enable;
        d->unfilledCancel = condData.unfilledCancel;
        d->cancelDelay = condData.cancelDelay;
        d->offset = condData.offset;
        d->priceOffset = condData.priceOffset;
        return d;
    }
    /// <summary>
    /// Clears only the three flags. cancelDelay and offset keep their existing memory, so set them
    /// before they are read.
    /// </summary>
    internal static unsafe Strategy.EntrustAssistant* bqi(Strategy.EntrustAssistant* d)
    {
        d->enable = false;
        d->unfilledCancel = false;
        d->priceOffset = false;
        return d;
    }

    /// <summary>
    /// Clears the three flags of the nested entrust assistant only. The trade rule, trade offset
    /// and the assistant's delay and offset are left as they were.
    /// </summary>
    internal static unsafe Strategy.TradeSettingParam* bqk(Strategy.TradeSettingParam* d)
    {
        d->entrustAssistant.enable = false;
        d->entrustAssistant.unfilledCancel = false;
        d->entrustAssistant.priceOffset = false;
        return d;
    }
    /// <summary>
    /// Reads the native mode through the pointer and maps it by name. An unlisted value becomes
    /// anyprice, matching bqe.
    /// </summary>
    internal static unsafe PriceOffsetType bql(Strategy.PriceOffsetType* condType)
    {
        switch (*condType)
        {
            case Strategy.PriceOffsetType.appoint:
                return PriceOffsetType.appoint;
            case Strategy.PriceOffsetType.opponent:
                return PriceOffsetType.opponent;
            case Strategy.PriceOffsetType.hangingunit:
                return PriceOffsetType.hangingunit;
            case Strategy.PriceOffsetType.latest:
                return PriceOffsetType.latest;
            case Strategy.PriceOffsetType.anyprice:
                return PriceOffsetType.anyprice;
            default:
                break;
        }
        return PriceOffsetType.anyprice;
    }

    /// <summary>
    /// Reads the native rule through the pointer. The three named rules map by name, and any other
    /// value, native UNKNOWN included, becomes managed UNKNOWN.
    /// </summary>
    internal static unsafe ModeOrderTradeRule bqm(Strategy.ModeOrderTradeRule* condType)
    {
        switch (*condType)
        {
            case Strategy.ModeOrderTradeRule.AllFilledWithAssistant:
                return ModeOrderTradeRule.AllFilledWithAssistant;
            case Strategy.ModeOrderTradeRule.PartUnfilledCancel:
                return ModeOrderTradeRule.PartUnfilledCancel;
            case Strategy.ModeOrderTradeRule.PartUnfilledReOrderMarketPrice:
                return ModeOrderTradeRule.PartUnfilledReOrderMarketPrice;
            default:
                break;
        }
        return ModeOrderTradeRule.UNKNOWN;
    }

    /// <summary>
    /// Builds a new managed trade offset. The mode is mapped with the anyprice fallback, and the
    /// four per-mode offsets are copied as stored, whichever mode is selected.
    /// </summary>
    internal static unsafe TradeOffset bqn(Strategy.TradeOffset* condData)
    {
        TradeOffset condParamValue = new TradeOffset();
        PriceOffsetType priceOffsetType;
        switch (condData->priceOffsetType)
        {
            case Strategy.PriceOffsetType.appoint:
                priceOffsetType = PriceOffsetType.appoint;
                break;
            case Strategy.PriceOffsetType.opponent:
                priceOffsetType = PriceOffsetType.opponent;
                break;
            case Strategy.PriceOffsetType.hangingunit:
                priceOffsetType = PriceOffsetType.hangingunit;
                break;
            case Strategy.PriceOffsetType.latest:
                priceOffsetType = PriceOffsetType.latest;
                break;
            case Strategy.PriceOffsetType.anyprice:
                priceOffsetType = PriceOffsetType.anyprice;
                break;
            default:
                priceOffsetType = PriceOffsetType.anyprice;
                break;
        }
        condParamValue.priceOffsetType = priceOffsetType;
        condParamValue.AppointPriceOffset = condData->AppointPriceOffset;
        condParamValue.HangingunitPriceOffset = condData->HangingunitPriceOffset;
        condParamValue.LatestPriceOffset = condData->LatestPriceOffset;
        condParamValue.OpponentPriceOffset = condData->OpponentPriceOffset;
        return condParamValue;
    }
    internal static unsafe CppBllWrapper.EntrustAssistant bqo(Strategy.EntrustAssistant* condData)
    {
        CppBllWrapper.EntrustAssistant entrustAssistant = new CppBllWrapper.EntrustAssistant();
        entrustAssistant.enable = condData->enable;
        entrustAssistant.cancelDelay = condData->cancelDelay;
        entrustAssistant.offset = condData->offset;
        entrustAssistant.priceOffset = condData->priceOffset;
        entrustAssistant.unfilledCancel = condData->unfilledCancel;
        return entrustAssistant;
    }
    /// <summary>
    /// The entrust assistant is read at byte 20 of the setting struct through bqo. The trade offset
    /// is read by treating the setting pointer itself as a TradeOffset pointer, so its fields come
    /// from byte 0. Both offsets must match the native TradeSettingParam layout.
    /// </summary>
    internal static unsafe CppBllWrapper.TradeSettingParam bqp(Strategy.TradeSettingParam* condData)
    {
        TradeSettingParam tradeSettingParam = new TradeSettingParam();
        tradeSettingParam.entrustAssistant = bqo((Strategy.EntrustAssistant*)(((sbyte*)condData + 20)));
        // Same mapping as bqm: three named rules, with UNKNOWN for anything else.
        switch (condData->modelOrderTraeRule)
        {
            case Strategy.ModeOrderTradeRule.AllFilledWithAssistant:
                tradeSettingParam.modelOraderTradeRule = ModeOrderTradeRule.AllFilledWithAssistant;
                break;
            case Strategy.ModeOrderTradeRule.PartUnfilledCancel:
                tradeSettingParam.modelOraderTradeRule = ModeOrderTradeRule.PartUnfilledCancel;
                break;
            case Strategy.ModeOrderTradeRule.PartUnfilledReOrderMarketPrice:
                tradeSettingParam.modelOraderTradeRule = ModeOrderTradeRule.PartUnfilledReOrderMarketPrice;
                break;
            default:
                tradeSettingParam.modelOraderTradeRule = ModeOrderTradeRule.UNKNOWN;
                break;
        }
        tradeSettingParam.tradeOffset = bqn((Strategy.TradeOffset*)condData);
        return tradeSettingParam;
    }
    #endregion

    #region using 逐笔交易相关
    /// <summary>
    /// The native time is divided by 1000 before bpr, which reads seconds, so the stored value is
    /// in milliseconds from the 08:00 base. For example, 3,600,000 becomes 3600, which gives
    /// 1970-01-01 09:00.
    /// </summary>
    internal static unsafe CppBllWrapper.DealList bqq(SelvoZa.DealList* _dealList)
    {
        CppBllWrapper.DealList dealList = new CppBllWrapper.DealList();
        DateTime dateTime;
        dateTime = bpr(_dealList->time / 1000);
        dealList.time = dateTime;
        // insideout is cast numerically with no mapping table, so the native and managed values
        // must have the same numbers.
        dealList.insideout = (DealListType)(_dealList->insideout);
        dealList.price = _dealList->price;
        dealList.volume = _dealList->volume;
        dealList.openInt = _dealList->openInt;
        dealList.openIntChg = _dealList->openIntChg;
        return dealList;
    }

    /// <summary>
    /// Same time handling as bqq: milliseconds divided by 1000 and passed to bpr. The remaining
    /// fields are copied directly.
    /// </summary>
    internal static unsafe CppBllWrapper.TimeSale bqr(SelvoZa.TimeSale* _timeSale)
    {
        CppBllWrapper.TimeSale timeSale = new CppBllWrapper.TimeSale();
        DateTime dateTime;
        dateTime = bpr(_timeSale->time / 1000);
        timeSale.time = dateTime;
        timeSale.price = _timeSale->price;
        timeSale.avgPrice = _timeSale->avgPrice;
        timeSale.volume = _timeSale->volume;
        timeSale.openInt = _timeSale->openInt;
        timeSale.openIntChg = _timeSale->openIntChg;
        return timeSale;
    }
    #endregion

    #region using std & c
    /// <summary>
    /// Chooses where _Right's characters come from. If the 32-bit value at byte 20 is 16 or more,
    /// the address stored at byte 0 is used. Otherwise the bytes of the block itself are used. For
    /// example, a value of 15 at byte 20 makes the block's own address the source. The length is
    /// taken from byte 16.
    /// </summary>
    internal static unsafe int brb(std.bl* d, std.bl* _Right)
    {
        sbyte* pSByte;
        uint num = (uint)(*(int*)(((sbyte*)_Right + 16)));
        if (16u <= (uint)(*(int*)(((sbyte*)_Right + 20))))
        {
            pSByte = (sbyte*)(*(int*)_Right);
        }
        else
        {
            pSByte = (sbyte*)_Right;
        }
        // Calls the five-argument brb with d, start 0, d's own length from byte 16, and the chosen
        // source and its length, and returns that call's int unchanged.
        return brb(d, 0u, (uint)(*(int*)(((sbyte*)d + 16))), pSByte, num);
    }
    /// <summary>
    /// Returns the element count of a container from its begin (byte 0) and end (byte 4) addresses,
    /// in 32-byte units, using the same formula as bon. For example, begin 0x2000 and end 0x2040
    /// give 2.
    /// </summary>
    internal static unsafe uint brc(std.kf* d)
    {
        return (uint)((*(int*)(((sbyte*)d + 4)) - *(int*)d) >> 5);
    }
    #endregion
}
