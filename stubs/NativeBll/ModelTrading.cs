// Stand-in for the native back-end DLL: its strategy engine (IModelTradingClr). Each order of a
// strategy call becomes a strategy: it waits for its trigger conditions, places its order, then
// watches its cover conditions and covers the position. OnModelTradeChanged reports each step.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    public class ModelTrading : IModelTradingClr
    {
        private enum Phase { Waiting, Opening, Tracking, Covering, Done, Cancelled }

        private class Condition
        {
            public ConditionData Data;
            public double Level;
            public DateTime Registered = DateTime.Now;
            public DateTime Since = DateTime.MinValue;
            public double Extreme;
        }

        private class Strategy
        {
            public ModelTradingData Data;
            public PlaceOrder Po;
            public Quote Quote;
            public List<Condition> Trigger, TriggerAdd, Cover, CoverAdd;
            public Phase Phase;
            public Order Open, Close;
        }

        /// <summary>
        /// The condition types this engine can evaluate from prices, bars and the clock.
        /// </summary>
        private static readonly ConditionType[] supported =
        {
            ConditionType.TriggerPrice, ConditionType.TriggerPriceBySlippage, ConditionType.GreaterOrEqual, ConditionType.LessOrEqual,
            ConditionType.PriceRising, ConditionType.PriceFalling, ConditionType.PointRising, ConditionType.PointFalling,
            ConditionType.CurrPriceCompareySOrXS, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionType.PrevKLineCompareySOrXS,
            ConditionType.PrevKLineComparePrevPrevKLine, ConditionType.PrevKLineVolCompareThreshold, ConditionType.RetraceDySoon,
            ConditionType.EntryDate, ConditionType.ConditionTime, ConditionType.PrevKLineMacdBarValue,
            ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionType.CommonIndicatorTurnUp, ConditionType.CommonIndicatorTurnDown
        };

        private readonly TradeService service;
        private IModelTradingCallbackClr callback;
        private readonly List<Strategy> strategies = new List<Strategy>();
        private int seq;

        internal ModelTrading(TradeService service)
        {
            this.service = service;
            service.Broker.OrderFilled += OnFilled;
            service.Quotes.Ticked += OnTick;
        }

        public void SetCallback(IModelTradingCallbackClr callback)
        {
            lock (service.Sync)
            {
                this.callback = callback;
            }
        }

        private void Post(Strategy s)
        {
            ModelTradingData copy = Copy.Of(s.Data);
            IModelTradingCallbackClr cb = callback;
            if (cb != null)
            {
                CallbackThread.Post(() => cb.OnModelTradeChanged(copy));
            }
        }

        /// <summary>
        /// Without cover conditions the orders are simply placed.
        /// </summary>
        public CallResult PlaceOrderWithCoverStrategyBatch(List<PlaceOrder> orders, List<ConditionData> coverConditions, List<ConditionData> coverAddConditions)
        {
            if (Empty(coverConditions) && Empty(coverAddConditions))
            {
                return AdjustPositionSizeDirectly(orders);
            }
            return Start(orders, null, null, coverConditions, coverAddConditions);
        }

        public CallResult PlaceTriggerOrderWithCoverStrategyBatch(List<PlaceOrder> orders, List<ConditionData> triggerConditions, List<ConditionData> triggerAddConditions, List<ConditionData> coverConditions, List<ConditionData> coverAddConditions)
        {
            return Start(orders, triggerConditions, triggerAddConditions, coverConditions, coverAddConditions);
        }

        public CallResult AdjustPositionSize(List<PlaceOrder> orders, List<ConditionData> coverConditions, List<ConditionData> coverAddConditions)
        {
            return Start(orders, coverConditions, coverAddConditions, null, null);
        }

        /// <summary>
        /// Places the orders now. Rejections come back through OnRspInsertOrder.
        /// </summary>
        public CallResult AdjustPositionSizeDirectly(List<PlaceOrder> orders)
        {
            lock (service.Sync)
            {
                foreach (PlaceOrder po in orders ?? new List<PlaceOrder>())
                {
                    Order order;
                    service.Broker.Place(po, out order);
                }
                return TradeService.Ok();
            }
        }

        public CallResult CancelByStrategyId(string strategyId)
        {
            lock (service.Sync)
            {
                Strategy s = strategies.FirstOrDefault(it => it.Data.strategyId == strategyId && it.Phase != Phase.Done && it.Phase != Phase.Cancelled);
                if (s == null)
                {
                    return TradeService.Error(1, "策略不存在或已结束");
                }
                Order working = s.Phase == Phase.Opening ? s.Open : s.Phase == Phase.Covering ? s.Close : null;
                if (working != null && TradeCenter.Working(working))
                {
                    service.Broker.Cancel(service.Broker.Find(working.tradeAcc), working);
                }
                Finish(s, Phase.Cancelled);
                return TradeService.Ok();
            }
        }

        private static bool Empty(List<ConditionData> list)
        {
            return list == null || list.Count == 0;
        }

        private CallResult Start(List<PlaceOrder> orders, List<ConditionData> trigger, List<ConditionData> triggerAdd, List<ConditionData> cover, List<ConditionData> coverAdd)
        {
            lock (service.Sync)
            {
                ConditionData bad = new[] { trigger, triggerAdd, cover, coverAdd }.Where(l => l != null).SelectMany(l => l)
                    .FirstOrDefault(c => c != null && !supported.Contains(c.condType));
                if (bad != null)
                {
                    return TradeService.Error(1, string.Format("条件[{0}]不支持", bad.condType));
                }
                foreach (PlaceOrder po in orders ?? new List<PlaceOrder>())
                {
                    Quote q = po == null || po.detail == null ? null : service.Quotes.Find(po.detail.codeId.code);
                    TradeCenter.Account a = po == null ? null : service.Broker.Find(po.tradeAcc);
                    if (q == null || a == null || !a.IsLogin)
                    {
                        return TradeService.Error(2, "策略单的账户未登录或合约不存在");
                    }
                }
                foreach (PlaceOrder po in orders ?? new List<PlaceOrder>())
                {
                    Quote q = service.Quotes.Find(po.detail.codeId.code);
                    Strategy s = new Strategy()
                    {
                        Po = Copy.Request(po),
                        Quote = q,
                        Trigger = Make(trigger, q),
                        TriggerAdd = Make(triggerAdd, q),
                        Cover = Make(cover, q),
                        CoverAdd = Make(coverAdd, q),
                        Phase = Phase.Waiting,
                        Data = new ModelTradingData()
                        {
                            strategyId = "S" + (++seq),
                            tradeAccId = po.tradeAcc,
                            code = q.Contract.Code.code,
                            status = ModelTradingStatus.kModelTradingOpening,
                            source = po.detail.orderSource ?? "",
                            direct = po.detail.direct,
                            psType = po.detail.psType,
                            volume = po.quantity,
                            starTime = DateTime.Now,
                            orderNo = "",
                            orderPrice = po.detail.price
                        }
                    };
                    strategies.Add(s);
                    Post(s);
                    Advance(s);
                }
                return TradeService.Ok();
            }
        }

        private static List<Condition> Make(List<ConditionData> list, Quote q)
        {
            return (list ?? new List<ConditionData>()).Where(data => data != null).Select(data =>
            {
                Condition c = new Condition() { Data = data, Extreme = q.Last };
                if (data.condType == ConditionType.TriggerPrice)
                {
                    c.Level = Param(data, ConditionParamType.Price);
                }
                else if (data.condType == ConditionType.TriggerPriceBySlippage)
                {
                    // The slippage is signed ticks from the last price when placed.
                    c.Level = q.Contract.Round(q.Last + Param(data, ConditionParamType.Slippage) * q.Contract.TickSize);
                }
                return c;
            }).ToList();
        }

        private static double Number(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0;
        }

        private static double Param(ConditionData data, ConditionParamType type)
        {
            ConditionParamValue p = data.paramList == null ? null : data.paramList.FirstOrDefault(it => it.type == type);
            return p == null ? 0 : Number(p.value);
        }

        private void OnTick(Quote q)
        {
            foreach (Strategy s in strategies.Where(it => it.Quote == q && it.Phase != Phase.Done && it.Phase != Phase.Cancelled).ToList())
            {
                Advance(s);
            }
        }

        private void Advance(Strategy s)
        {
            switch (s.Phase)
            {
                case Phase.Waiting:
                    if (Met(s.Trigger, s.TriggerAdd, s, s.Quote.Contract.PreSettle, true))
                    {
                        Send(s, s.Po, Phase.Opening);
                    }
                    break;
                case Phase.Opening:
                    if (s.Open.status == OrderStatus.Cancelled)
                    {
                        Finish(s, Phase.Cancelled);
                    }
                    break;
                case Phase.Tracking:
                    if (Met(s.Cover, s.CoverAdd, s, s.Open.fillPrice, false))
                    {
                        Send(s, CoverOrder(s), Phase.Covering);
                    }
                    break;
                case Phase.Covering:
                    if (s.Close.status == OrderStatus.Cancelled)
                    {
                        s.Phase = Phase.Tracking;
                    }
                    break;
            }
        }

        private PlaceOrder CoverOrder(Strategy s)
        {
            PlaceOrderData detail = Copy.Of(s.Po.detail);
            detail.direct = s.Open.direct == Direct.Buy ? Direct.Sell : Direct.Buy;
            detail.psType = PositionType.Cover;
            detail.orderPriceType = OrderPriceType.AnyPrice;
            return new PlaceOrder() { tradeAcc = s.Po.tradeAcc, detail = detail, quantity = s.Open.filledVolume, clientOrderFlag = Guid.NewGuid().ToString() };
        }

        private void Send(Strategy s, PlaceOrder po, Phase phase)
        {
            Order order;
            if (!service.Broker.Place(po, out order).Succcess)
            {
                Finish(s, Phase.Cancelled);
                return;
            }
            s.Phase = phase;
            if (phase == Phase.Opening)
            {
                s.Open = order;
                s.Data.orderNo = order.orderNo;
                s.Data.orderPrice = order.price;
            }
            else
            {
                s.Close = order;
            }
            Post(s);
            // An order that filled at once raised OrderFilled before it was known here.
            if (order.status == OrderStatus.Filled)
            {
                OnFilled(null, order);
            }
        }

        private void OnFilled(TradeCenter.Account a, Order order)
        {
            Strategy s = strategies.FirstOrDefault(it => (it.Phase == Phase.Opening && it.Open == order) || (it.Phase == Phase.Covering && it.Close == order));
            if (s == null)
            {
                return;
            }
            if (s.Phase == Phase.Opening)
            {
                s.Data.filledVolume = order.filledVolume;
                if (s.Cover.Count == 0 && s.CoverAdd.Count == 0)
                {
                    Finish(s, Phase.Done);
                    return;
                }
                s.Phase = Phase.Tracking;
                s.Data.status = ModelTradingStatus.kModelTradingTracking;
                Post(s);
            }
            else
            {
                Finish(s, Phase.Done);
            }
        }

        private void Finish(Strategy s, Phase phase)
        {
            s.Phase = phase;
            s.Data.status = phase == Phase.Done ? ModelTradingStatus.Stopped : ModelTradingStatus.Cancelled;
            s.Data.finishTime = DateTime.Now;
            Post(s);
        }

        /// <summary>
        /// Any main condition (none: the given default) and all additional conditions.
        /// </summary>
        private static bool Met(List<Condition> main, List<Condition> add, Strategy s, double line, bool whenNone)
        {
            List<bool> mains = main.Select(c => Holds(c, s, line)).ToList();
            List<bool> adds = add.Select(c => Holds(c, s, line)).ToList();
            return (mains.Count == 0 ? whenNone : mains.Any(b => b)) && adds.All(b => b);
        }

        /// <summary>
        /// The line is the previous settlement for a trigger and the open price for a cover; the
        /// first parameter is the deviation from it (a price, or a fraction with DeviationPercent),
        /// and greate says above or below. For MACD and KD the second parameter names the value
        /// and holds the line; for a turn of K it holds the number of bars since the turn.
        /// </summary>
        private static bool Holds(Condition c, Strategy s, double line)
        {
            Quote q = s.Quote;
            double last = q.Last;
            DateTime now = DateTime.Now;
            ConditionParamValue first = c.Data.paramList == null ? null : c.Data.paramList.FirstOrDefault();
            ConditionParamValue second = c.Data.paramList == null ? null : c.Data.paramList.Skip(1).FirstOrDefault();
            double d = first == null ? 0 : Number(first.value);
            Func<double, double> level = x => first != null && first.type == ConditionParamType.DeviationPercent ? x * (1 + d) : x + d;
            Func<double, double, bool> compare = (v, lv) => c.Data.greate ? v >= lv : v <= lv;
            switch (c.Data.condType)
            {
                case ConditionType.TriggerPrice:
                case ConditionType.TriggerPriceBySlippage:
                    return compare(last, c.Level);
                case ConditionType.GreaterOrEqual:
                    return last >= d;
                case ConditionType.LessOrEqual:
                    return last <= d;
                case ConditionType.PriceRising:
                    return last >= line + Math.Abs(d);
                case ConditionType.PriceFalling:
                    return last <= line - Math.Abs(d);
                case ConditionType.PointRising:
                    return last >= line + Math.Abs(d) * q.Contract.TickSize;
                case ConditionType.PointFalling:
                    return last <= line - Math.Abs(d) * q.Contract.TickSize;
                case ConditionType.CurrPriceCompareySOrXS:
                    return compare(last, level(line));
                case ConditionType.CurrPriceCompareySOrXSAndSeconds:
                    if (!compare(last, level(line)))
                    {
                        c.Since = DateTime.MinValue;
                        return false;
                    }
                    c.Since = c.Since == DateTime.MinValue ? now : c.Since;
                    return (now - c.Since).TotalSeconds >= Math.Max(Param(c.Data, ConditionParamType.SecondValue), Param(c.Data, ConditionParamType.Second));
                case ConditionType.RetraceDySoon:
                    // Against the position: a long retraces from its high, a short from its low.
                    bool isLong = s.Data.direct == Direct.Buy;
                    c.Extreme = isLong ? Math.Max(c.Extreme, last) : Math.Min(c.Extreme, last);
                    double distance = first != null && first.type == ConditionParamType.DeviationPercent ? c.Extreme * Math.Abs(d) : Math.Abs(d);
                    return isLong ? c.Extreme - last >= distance : last - c.Extreme >= distance;
                case ConditionType.EntryDate:
                    ConditionParamValue date = c.Data.paramList.FirstOrDefault(p => p.type == ConditionParamType.DateTimeConditionType);
                    DateTime at;
                    return date != null && DateTime.TryParse(date.value, out at) && now >= at;
                case ConditionType.ConditionTime:
                    return (now - c.Registered).TotalSeconds >= d;
            }

            // The rest read the minute bars, which only they build.
            List<KLine> bars = Minutes(q);
            KLine prev = bars.Count >= 2 ? bars[bars.Count - 2] : new KLine();
            switch (c.Data.condType)
            {
                case ConditionType.PrevKLineCompareySOrXS:
                    return bars.Count >= 2 && compare(prev.close, level(line));
                case ConditionType.PrevKLineComparePrevPrevKLine:
                    return bars.Count >= 3 && compare(prev.close, level(bars[bars.Count - 3].close));
                case ConditionType.PrevKLineVolCompareThreshold:
                    return bars.Count >= 2 && compare(prev.vol, d);
                case ConditionType.PrevKLineMacdBarValue:
                    // The bar value of the current bar, or with PrevMacdBarValueNum of the previous one.
                    int back = second != null && second.type == ConditionParamType.PrevMacdBarValueNum ? 2 : 1;
                    return second != null && bars.Count >= back && compare(Macd(bars)[bars.Count - back], level(Number(second.value)));
                case ConditionType.PrevKLineAndPreKLineKdIndicators:
                    // K, D or J of the previous bar.
                    int kdj = second == null ? -1 : second.type == ConditionParamType.UpKdIndicatorsK ? 0 : second.type == ConditionParamType.DownKdIndicatorsD ? 1
                        : second.type == ConditionParamType.UpKdIndicatorsJ ? 2 : -1;
                    return kdj >= 0 && bars.Count >= 2 && compare(Kd(bars)[bars.Count - 2][kdj], level(Number(second.value)));
                case ConditionType.CommonIndicatorTurnUp:
                case ConditionType.CommonIndicatorTurnDown:
                    // K turned at the bar the second parameter counts back: it came down into that
                    // bar (for a turn down: up) and stayed above (below) it since. Its move from
                    // there is compared with the deviation, a fraction of K there with DeviationPercent.
                    int sign = c.Data.condType == ConditionType.CommonIndicatorTurnUp ? 1 : -1;
                    List<double> k = Kd(bars).Select(v => sign * v[0]).ToList();
                    int turn = k.Count - 1 - Math.Max(1, second == null ? 0 : (int)Number(second.value));
                    return turn >= 1 && k[turn - 1] > k[turn] && k.Skip(turn + 1).All(v => v > k[turn])
                        && compare(k[k.Count - 1] - k[turn], first != null && first.type == ConditionParamType.DeviationPercent ? Math.Abs(k[turn] * d) : Math.Abs(d));
                default:
                    return false;
            }
        }

        /// <summary>
        /// Minute bars of the last hundred minutes of replayed ticks, enough for MACD and KD to
        /// settle.
        /// </summary>
        private static List<KLine> Minutes(Quote q)
        {
            DateTime cutoff = Bars.Start(q.History[q.History.Count - 1].Time, TimeType.M1).AddMinutes(-99);
            int i = q.History.Count;
            while (i > 0 && q.History[i - 1].Time >= cutoff)
            {
                i--;
            }
            return Bars.Build(q.History.GetRange(i, q.History.Count - i), TimeType.M1);
        }

        /// <summary>
        /// The MACD (12, 26, 9) bar value of each bar, 2 * (DIF - DEA), the averages starting at
        /// the first bar.
        /// </summary>
        private static List<double> Macd(List<KLine> bars)
        {
            List<double> values = new List<double>();
            double fast = 0, slow = 0, dea = 0;
            for (int i = 0; i < bars.Count; i++)
            {
                double close = bars[i].close;
                fast = i == 0 ? close : fast + (close - fast) * 2 / 13;
                slow = i == 0 ? close : slow + (close - slow) * 2 / 27;
                dea = i == 0 ? 0 : dea + (fast - slow - dea) * 2 / 10;
                values.Add(2 * (fast - slow - dea));
            }
            return values;
        }

        /// <summary>
        /// K, D and J = 3K - 2D of KD (9, 3, 3) for each bar, K and D starting at 50.
        /// </summary>
        private static List<double[]> Kd(List<KLine> bars)
        {
            List<double[]> values = new List<double[]>();
            double k = 50, d = 50;
            for (int i = 0; i < bars.Count; i++)
            {
                List<KLine> nine = bars.GetRange(Math.Max(0, i - 8), Math.Min(9, i + 1));
                double low = nine.Min(b => b.low), high = nine.Max(b => b.high);
                double rsv = high > low ? (bars[i].close - low) / (high - low) * 100 : 50;
                k = k * 2 / 3 + rsv / 3;
                d = d * 2 / 3 + k / 3;
                values.Add(new[] { k, d, 3 * k - 2 * d });
            }
            return values;
        }
    }
}
