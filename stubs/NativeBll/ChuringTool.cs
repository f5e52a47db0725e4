// Stand-in for the native back-end DLL: its scalping tool (IChuringToolClr). It places orders
// with a stop monitor on each filled position, and keeps condition orders that send their
// orders when the last price crosses the trigger (or, traced, retraces from its best price).
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    public class ChuringTool : IChuringToolClr
    {
        private class Condition
        {
            public ConditionOrder Order;
            public MonitorParam Param;
            public double Offset;
            public bool Percent;
            public double Best;
        }

        private class Monitor
        {
            public MonitorItem Item;
            public TradeCenter.Account Account;
            public Contract Contract;
            public MonitorParam Param;
            public int Sign;
        }

        /// <summary>
        /// A working order whose MonitorParam cancels it, or sends its unfilled rest again, once
        /// the delay from its insert time has passed. These delays, and the entrust assistant's
        /// that TradeCenter applies, are seconds: the settings screens ask for them as waits
        /// (撤单等待, 补单等待, 未成交撤单，延时) in boxes a few digits wide, naming no unit.
        /// </summary>
        private class Watch
        {
            public Order Order;
            public MonitorParam Param;
            public bool Cancelled;
        }

        private readonly TradeService service;
        private IChuringToolCallbackClr callback;
        private readonly List<Condition> conditions = new List<Condition>();
        private readonly List<Monitor> monitors = new List<Monitor>();
        /// <summary>
        /// Open orders waiting for their fill to start a monitor.
        /// </summary>
        private readonly Dictionary<Order, MonitorParam> pending = new Dictionary<Order, MonitorParam>();
        private readonly List<Watch> watches = new List<Watch>();
        private int seq;

        internal ChuringTool(TradeService service)
        {
            this.service = service;
            service.Broker.OrderFilled += OnFilled;
            service.Quotes.Ticked += OnTick;
        }

        private static int Now()
        {
            return int.Parse(DateTime.Now.ToString("HHmmss"));
        }

        public void SetCallback(IChuringToolCallbackClr callback)
        {
            lock (service.Sync)
            {
                this.callback = callback;
            }
        }

        private void Post(ConditionOrder order)
        {
            ConditionOrder copy = Copy.Of(order);
            IChuringToolCallbackClr cb = callback;
            if (cb != null)
            {
                CallbackThread.Post(() => cb.OnConditionOrder(copy));
            }
        }

        private void Post(MonitorItem item)
        {
            MonitorItem copy = Copy.Of(item);
            IChuringToolCallbackClr cb = callback;
            if (cb != null)
            {
                CallbackThread.Post(() => cb.OnOrderMornitorItem(copy));
            }
        }

        public CallResult PlaceOrder(List<PlaceOrder> orders, MonitorParam monitorParam)
        {
            lock (service.Sync)
            {
                CallResult result = TradeService.Ok();
                foreach (PlaceOrder po in orders ?? new List<PlaceOrder>())
                {
                    CallResult r = Send(po, monitorParam);
                    result = r.Succcess ? result : r;
                }
                return result;
            }
        }

        /// <summary>
        /// Places the order; an open with stops enabled gets a monitor once it fills, and a working
        /// order with unfilled cancel or supplement enabled is watched.
        /// </summary>
        private CallResult Send(PlaceOrder po, MonitorParam mp)
        {
            Order order;
            CallResult r = service.Broker.Place(po, out order);
            if (r.Succcess && mp != null && mp.enalbe && (mp.unfilledCancel || mp.suplementOrder) && TradeCenter.Working(order))
            {
                watches.Add(new Watch() { Order = order, Param = Copy.Of(mp) });
            }
            if (r.Succcess && mp != null && mp.enalbe && (mp.stopLose || mp.stopProfit) && order.psType == PositionType.Open)
            {
                if (order.status == OrderStatus.Filled)
                {
                    StartMonitor(service.Broker.Find(order.tradeAcc), order, mp);
                }
                else
                {
                    pending[order] = Copy.Of(mp);
                }
            }
            return r;
        }

        private void OnFilled(TradeCenter.Account a, Order order)
        {
            MonitorParam mp;
            if (pending.TryGetValue(order, out mp))
            {
                pending.Remove(order);
                StartMonitor(a, order, mp);
            }
        }

        private void StartMonitor(TradeCenter.Account a, Order order, MonitorParam mp)
        {
            Contract c = service.Quotes.Find(order.codeId.code).Contract;
            int sign = order.direct == Direct.Buy ? 1 : -1;
            double open = order.fillPrice;
            MonitorItem item = new MonitorItem()
            {
                id = "M" + (++seq),
                startTime = Now(),
                order = Copy.Of(order),
                openPrice = open,
                stopLostPrice = mp.stopLose ? c.Round(open - sign * mp.stopLosePriceOffset * c.TickSize) : 0,
                stopProfitPrice = mp.stopProfit ? c.Round(open + sign * mp.stopProfitPriceOffset * c.TickSize) : 0,
                operating = "监控中",
                comment = ""
            };
            item.comment = string.Format("止损:{0} 止盈:{1}", mp.stopLose ? item.stopLostPrice.ToString() : "-", mp.stopProfit ? item.stopProfitPrice.ToString() : "-");
            monitors.Add(new Monitor() { Item = item, Account = a, Contract = c, Param = Copy.Of(mp), Sign = sign });
            Post(item);
        }

        public CallResult StopMonitor(string monitorId)
        {
            lock (service.Sync)
            {
                Monitor m = monitors.FirstOrDefault(it => it.Item.id == monitorId && !it.Item.finished);
                if (m == null)
                {
                    return TradeService.Error(1, "监控不存在或已结束");
                }
                m.Item.finished = true;
                m.Item.operating = "已停止";
                m.Item.triggerTime = Now();
                Post(m.Item);
                return TradeService.Ok();
            }
        }

        public CallResult PlaceConditionOrder(List<PlaceOrder> orders, double triggerPrice, double lastPrice, MonitorParam monitorParam)
        {
            lock (service.Sync)
            {
                foreach (PlaceOrder po in orders ?? new List<PlaceOrder>())
                {
                    bool above = triggerPrice >= lastPrice;
                    Add(po, monitorParam, triggerPrice, above, ConditionOrderType.Normal,
                        string.Format("最新价{0}{1}", above ? ">=" : "<=", triggerPrice), 0, false);
                }
                return TradeService.Ok();
            }
        }

        /// <summary>
        /// A traced order: a sell fires when the price falls the offset from its highest since
        /// placing, a buy when it rises the offset from its lowest.
        /// </summary>
        public CallResult PlaceStopProfitConditionOrder(List<PlaceOrder> orders, double offset, bool isPercent, MonitorParam monitorParam)
        {
            lock (service.Sync)
            {
                foreach (PlaceOrder po in orders ?? new List<PlaceOrder>())
                {
                    Quote q = po == null || po.detail == null ? null : service.Quotes.Find(po.detail.codeId.code);
                    if (q == null)
                    {
                        continue;
                    }
                    bool buy = po.detail.direct == Direct.Buy;
                    string text = string.Format("{0}{1}{2}触发", buy ? "反弹" : "回撤", isPercent ? offset * 100 : offset, isPercent ? "%" : "");
                    Condition c = Add(po, monitorParam, 0, buy, ConditionOrderType.Traceked, text, offset, isPercent);
                    if (c != null)
                    {
                        c.Best = q.Last;
                        c.Order.triggerPrice = Trace(c, q.Contract);
                        Post(c.Order);
                    }
                }
                return TradeService.Ok();
            }
        }

        private Condition Add(PlaceOrder po, MonitorParam mp, double trigger, bool above, ConditionOrderType type, string text, double offset, bool percent)
        {
            if (po == null || po.detail == null || service.Broker.Find(po.tradeAcc) == null || service.Quotes.Find(po.detail.codeId.code) == null)
            {
                RspResult rsp = new RspResult() { errCode = -1, errMsg = "条件单的账户或合约无效" };
                service.Broker.RejectInsert(po, rsp);
                return null;
            }
            Condition c = new Condition()
            {
                Param = Copy.Of(mp),
                Offset = offset,
                Percent = percent,
                Order = new ConditionOrder()
                {
                    orderNo = "C" + (++seq),
                    triggerPrice = trigger,
                    placeOrder = Copy.Request(po),
                    status = ConditionOrderStatus.Activate,
                    greateThan = above,
                    type = type,
                    triggerConditionDescription = text,
                    commitTime = Now()
                }
            };
            conditions.Add(c);
            if (type == ConditionOrderType.Normal)
            {
                Post(c.Order);
            }
            return c;
        }

        private static double Trace(Condition c, Contract contract)
        {
            double distance = c.Percent ? c.Best * c.Offset : c.Offset;
            return contract.Round(c.Order.greateThan ? c.Best + distance : c.Best - distance);
        }

        public CallResult CancelConditionOrder(string orderNo)
        {
            lock (service.Sync)
            {
                Condition c = conditions.FirstOrDefault(it => it.Order.orderNo == orderNo && it.Order.status == ConditionOrderStatus.Activate);
                if (c == null)
                {
                    return TradeService.Error(1, "条件单不存在或已结束");
                }
                c.Order.status = ConditionOrderStatus.Cancelled;
                Post(c.Order);
                return TradeService.Ok();
            }
        }

        private void OnTick(Quote q)
        {
            string code = q.Contract.Code.code;
            double last = q.Last;
            foreach (Order o in pending.Keys.Where(o => !TradeCenter.Working(o)).ToList())
            {
                pending.Remove(o);
            }
            foreach (Condition c in conditions.Where(it => it.Order.status == ConditionOrderStatus.Activate && it.Order.placeOrder.detail.codeId.code == code).ToList())
            {
                if (c.Order.type == ConditionOrderType.Traceked)
                {
                    double best = c.Order.greateThan ? Math.Min(c.Best, last) : Math.Max(c.Best, last);
                    if (best != c.Best)
                    {
                        c.Best = best;
                        c.Order.triggerPrice = Trace(c, q.Contract);
                        Post(c.Order);
                    }
                }
                if (c.Order.greateThan ? last >= c.Order.triggerPrice : last <= c.Order.triggerPrice)
                {
                    c.Order.status = ConditionOrderStatus.Completed;
                    c.Order.triggerTime = Now();
                    Post(c.Order);
                    Send(c.Order.placeOrder, c.Param);
                }
            }
            foreach (Watch w in watches.Where(it => it.Order.codeId.code == code).ToList())
            {
                Expire(w, q);
            }
            foreach (Monitor m in monitors.Where(it => !it.Item.finished && it.Contract.Code.code == code).ToList())
            {
                MonitorItem item = m.Item;
                // Other orders, a position adjustment for one, closed what the monitor covers.
                if (service.Broker.Closable(m.Account, code, m.Sign > 0 ? Direct.Sell : Direct.Buy) < item.order.filledVolume)
                {
                    item.finished = true;
                    item.triggerTime = Now();
                    item.operating = "持仓不足，监控结束";
                    Post(item);
                    continue;
                }
                item.profit = m.Sign * (last - item.openPrice) * item.order.filledVolume * m.Contract.Multiplier;
                bool lost = item.stopLostPrice != 0 && (m.Sign > 0 ? last <= item.stopLostPrice : last >= item.stopLostPrice);
                bool won = item.stopProfitPrice != 0 && (m.Sign > 0 ? last >= item.stopProfitPrice : last <= item.stopProfitPrice);
                if (lost || won)
                {
                    Close(m, q, lost ? "止损平仓" : "止盈平仓");
                }
                Post(item);
            }
        }

        /// <summary>
        /// After supplementDelay the unfilled rest is sent again, at the opponent price moved
        /// suplementPriceOffset ticks up for a buy, down for a sell; else after cancelDelay the
        /// order is cancelled. An order filled, or cancelled by others, is no longer watched.
        /// </summary>
        private void Expire(Watch w, Quote q)
        {
            Order o = w.Order;
            MonitorParam mp = w.Param;
            double waited = (DateTime.Now - o.insertTime).TotalSeconds;
            TradeCenter.Account a = service.Broker.Find(o.tradeAcc);
            if (!TradeCenter.Working(o) && !w.Cancelled)
            {
                watches.Remove(w);
            }
            else if (mp.suplementOrder && waited >= mp.supplementDelay)
            {
                watches.Remove(w);
                if (TradeCenter.Working(o))
                {
                    service.Broker.Cancel(a, o);
                }
                int sign = o.direct == Direct.Buy ? 1 : -1;
                PlaceOrder po = new PlaceOrder()
                {
                    tradeAcc = o.tradeAcc,
                    quantity = o.orderVolume - o.filledVolume,
                    clientOrderFlag = Guid.NewGuid().ToString(),
                    detail = new PlaceOrderData()
                    {
                        codeId = q.Contract.Code,
                        direct = o.direct,
                        psType = o.psType,
                        aimType = o.aimType,
                        orderPriceType = OrderPriceType.LimitPrice,
                        price = q.Contract.Round(q.Opponent(o.direct) + sign * mp.suplementPriceOffset * q.Contract.TickSize),
                        orderSource = "补单"
                    }
                };
                // The rest is sent once; its stops and unfilled cancel still apply.
                MonitorParam rest = Copy.Of(mp);
                rest.suplementOrder = false;
                Send(po, rest);
            }
            else if (mp.unfilledCancel && !w.Cancelled && waited >= mp.cancelDelay)
            {
                service.Broker.Cancel(a, o);
                w.Cancelled = true;
                if (!mp.suplementOrder)
                {
                    watches.Remove(w);
                }
            }
        }

        /// <summary>
        /// Covers the monitored position: at market with anyPrice, else at the last price moved
        /// executePriceOffset ticks against the close.
        /// </summary>
        private void Close(Monitor m, Quote q, string operating)
        {
            MonitorParam mp = m.Param;
            Direct direct = m.Sign > 0 ? Direct.Sell : Direct.Buy;
            PlaceOrder po = new PlaceOrder()
            {
                tradeAcc = m.Account.Id,
                quantity = m.Item.order.filledVolume,
                clientOrderFlag = Guid.NewGuid().ToString(),
                detail = new PlaceOrderData()
                {
                    codeId = m.Contract.Code,
                    direct = direct,
                    psType = PositionType.Cover,
                    aimType = m.Item.order.aimType,
                    orderPriceType = mp.anyPrice ? OrderPriceType.AnyPrice : OrderPriceType.LimitPrice,
                    price = m.Contract.Round(q.Last - m.Sign * mp.executePriceOffset * m.Contract.TickSize),
                    orderSource = operating
                }
            };
            Order order;
            CallResult r = service.Broker.Place(po, out order);
            m.Item.finished = true;
            m.Item.coverPrice = q.Last;
            m.Item.triggerTime = Now();
            m.Item.operating = r.Succcess ? operating : operating + "失败: " + r.errMsg;
        }
    }
}
