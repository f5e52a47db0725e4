// Stand-in for the native back-end DLL: its market-data side (IMarketDataCenter) and the quote
// servers behind it. Each contract's tick file is replayed on a timer, over and over, and the
// ticks, K-lines, time sales and deals that subscribers get are built from the replayed ticks.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    internal class TickPoint
    {
        public DateTime Time;
        public double Price;
        public double Volume;
        public double OpenInt;
        public double OpenIntChg;
        public double Average;
        public bool Outside;
    }

    internal class Quote
    {
        public Contract Contract;
        public int Step = -1;
        public TickDeepLevel Tick;
        public List<TickPoint> History = new List<TickPoint>();
        public double PreOpenInt, Open, High, Low, TotalVol, Turnover, InsideVol, OutsideVol;

        public double Last
        {
            get { return Tick.last; }
        }

        /// <summary>
        /// A copy of the latest tick for the program, which rounds and pads the ticks it gets in place.
        /// </summary>
        public TickDeepLevel Snapshot()
        {
            TickDeepLevel copy = Copy.Of(Tick);
            copy.bidAsks = Tick.bidAsks.Select(Copy.Of).ToArray();
            return copy;
        }

        /// <summary>
        /// The price a market order gets: the best ask for a buy, the best bid for a sell.
        /// </summary>
        public double Opponent(Direct direct)
        {
            return direct == Direct.Buy ? Tick.bidAsks[0].ask : Tick.bidAsks[0].bid;
        }
    }

    public class MarketDataCenter : IMarketDataCenter
    {
        private class KLineSub
        {
            public CodeID Code;
            public TimeType Type;
            public ICallbackKLine Callback;
            public List<KLine> Bars;
        }

        private readonly TradeService service;
        private readonly DateTime day = DateTime.Today;
        private readonly Dictionary<string, Quote> quotes = new Dictionary<string, Quote>();
        private readonly Timer timer;
        private int replayInterval;
        private bool connected;
        private string serverName;
        private string serverUser = "";

        private readonly Dictionary<ICallbackMarketData, HashSet<string>> tickSubs = new Dictionary<ICallbackMarketData, HashSet<string>>();
        private readonly List<KLineSub> klineSubs = new List<KLineSub>();
        private readonly List<KeyValuePair<string, ICallbackTimeSale>> saleSubs = new List<KeyValuePair<string, ICallbackTimeSale>>();
        private readonly List<KeyValuePair<string, ICallbackDealList>> dealSubs = new List<KeyValuePair<string, ICallbackDealList>>();
        private readonly List<IMarketDataServerStatusNotify> statusSubs = new List<IMarketDataServerStatusNotify>();
        private readonly List<ICallbackConractPropertys> propertySubs = new List<ICallbackConractPropertys>();

        /// <summary>
        /// Raised under the service lock after each replayed tick, for the trading side.
        /// </summary>
        internal event Action<Quote> Ticked;

        internal MarketDataCenter(TradeService service)
        {
            this.service = service;
            foreach (Contract c in service.Data.Contracts)
            {
                Quote q = new Quote() { Contract = c };
                Advance(q);
                quotes.Add(c.Code.code, q);
            }
            serverName = service.Data.QuoteServers.Where(s => s.BrokerID == "").Select(s => s.ServerName).FirstOrDefault() ?? "";
            timer = new Timer(state =>
            {
                try
                {
                    Step();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("NativeBll replay failed: " + ex);
                }
            });
            ReplayInterval = Settings.TickInterval;
        }

        /// <summary>
        /// Milliseconds between two replayed ticks; 0 stops the timer (Step still replays one tick).
        /// </summary>
        public int ReplayInterval
        {
            get { return replayInterval; }
            set
            {
                replayInterval = value;
                timer.Change(value > 0 ? value : Timeout.Infinite, value > 0 ? value : Timeout.Infinite);
            }
        }

        /// <summary>
        /// Replays the next tick of every contract and hands it to the subscribers and the trading side.
        /// </summary>
        public void Step()
        {
            lock (service.Sync)
            {
                List<Quote> stepped = quotes.Values.ToList();
                stepped.ForEach(Advance);
                Push(stepped);
                foreach (Quote q in stepped)
                {
                    if (Ticked != null)
                    {
                        Ticked(q);
                    }
                }
            }
        }

        internal Quote Find(string code)
        {
            Quote q;
            return code != null && quotes.TryGetValue(code, out q) ? q : null;
        }

        internal bool Connected
        {
            get { return connected; }
        }

        /// <summary>
        /// The quote side connects: subscribers get the contracts and OnConnected with the server's name.
        /// </summary>
        internal void Connect()
        {
            connected = true;
            List<ContractProperty> props = quotes.Values.Select(q => q.Contract.Property()).ToList();
            foreach (ICallbackConractPropertys cb in propertySubs.ToList())
            {
                CallbackThread.Post(() => cb.OnConractProperty(props));
            }
            string name = serverName;
            foreach (IMarketDataServerStatusNotify cb in statusSubs.ToList())
            {
                CallbackThread.Post(() => cb.OnConnected(name));
            }
        }

        internal void Disconnect()
        {
            connected = false;
        }

        private void Advance(Quote q)
        {
            Contract c = q.Contract;
            List<TickRow> rows = c.Ticks;
            q.Step++;
            TickRow row = rows[q.Step % rows.Count];
            // Each pass over the file continues the clock where the last one ended.
            TimeSpan span = rows[rows.Count - 1].Time - rows[0].Time + (rows.Count > 1 ? rows[1].Time - rows[0].Time : TimeSpan.FromSeconds(1));
            DateTime time = day + row.Time + TimeSpan.FromTicks(span.Ticks * (q.Step / rows.Count));
            TickDeepLevel prev = q.Tick;
            if (prev == null)
            {
                q.PreOpenInt = row.OpenInt;
                q.Open = q.High = q.Low = row.Last;
            }
            bool outside = prev == null || row.Last >= prev.bidAsks[0].ask;
            q.High = Math.Max(q.High, row.Last);
            q.Low = Math.Min(q.Low, row.Last);
            q.TotalVol += row.Volume;
            q.Turnover += row.Last * row.Volume * c.Multiplier;
            q.InsideVol += outside ? 0 : row.Volume;
            q.OutsideVol += outside ? row.Volume : 0;
            double average = q.TotalVol > 0 ? c.Round(q.Turnover / (q.TotalVol * c.Multiplier)) : row.Last;

            // The tick files hold the first level only; the program pads the other four.
            BidAsk[] levels = { new BidAsk() { bid = row.Bid, bidVol = row.BidVol, ask = row.Ask, askVol = row.AskVol } };
            double bids = levels.Sum(l => l.bidVol);
            double asks = levels.Sum(l => l.askVol);
            q.Tick = new TickDeepLevel()
            {
                codeId = c.Code,
                status = "连续交易",
                futureType = "期货",
                updateTime = time.ToString("yyyy-MM-dd HH:mm:ss"),
                time = time.ToString("HH:mm:ss"),
                preSettlePrice = c.PreSettle,
                preClosePrice = c.PreSettle,
                preOpenInt = q.PreOpenInt,
                open = q.Open,
                high = q.High,
                low = q.Low,
                todayHigh = q.High,
                todaylow = q.Low,
                todayClose = row.Last,
                upperLimit = c.UpperLimit,
                lowerLimit = c.LowerLimit,
                last = row.Last,
                tickChg = prev == null ? 0 : c.Round(row.Last - prev.last),
                tickVol = row.Volume,
                totalVol = q.TotalVol,
                turnOver = q.Turnover,
                avgPrice = average,
                openInt = row.OpenInt,
                OpenIntChg = row.OpenInt - q.PreOpenInt,
                InsideVol = q.InsideVol,
                OutSideVol = q.OutsideVol,
                CommitteeThan = Math.Round((bids - asks) / (bids + asks) * 100, 2),
                CommitteeSent = bids - asks,
                bidAsks = levels
            };
            q.History.Add(new TickPoint()
            {
                Time = time,
                Price = row.Last,
                Volume = row.Volume,
                OpenInt = row.OpenInt,
                OpenIntChg = prev == null ? 0 : row.OpenInt - prev.openInt,
                Average = average,
                Outside = outside
            });
        }

        private void Push(List<Quote> stepped)
        {
            if (!connected)
            {
                return;
            }
            foreach (KeyValuePair<ICallbackMarketData, HashSet<string>> sub in tickSubs)
            {
                List<TickDeepLevel> ticks = stepped.Where(q => sub.Value.Contains(q.Contract.Code.code)).Select(q => q.Snapshot()).ToList();
                ICallbackMarketData cb = sub.Key;
                if (ticks.Count > 0)
                {
                    CallbackThread.Post(() => cb.OnMarketData(ticks));
                }
            }
            foreach (Quote q in stepped)
            {
                TickPoint point = q.History[q.History.Count - 1];
                foreach (KLineSub sub in klineSubs.Where(s => s.Code.code == q.Contract.Code.code))
                {
                    Bars.Add(sub.Bars, point, sub.Type);
                    sub.Bars.RemoveRange(0, sub.Bars.Count - 1);
                    List<KLine> bars = sub.Bars.ToList();
                    ICallbackKLine cb = sub.Callback;
                    CallbackThread.Post(() => cb.OnKLines(bars));
                }
                foreach (ICallbackTimeSale cb in saleSubs.Where(s => s.Key == q.Contract.Code.code).Select(s => s.Value))
                {
                    List<TimeSale> sales = Bars.Sales(q, q.History.Count - 1);
                    CallbackThread.Post(() => cb.OnTimeSales(sales));
                }
                foreach (ICallbackDealList cb in dealSubs.Where(s => s.Key == q.Contract.Code.code).Select(s => s.Value))
                {
                    List<DealList> deals = new List<DealList>() { Bars.Deal(point) };
                    CallbackThread.Post(() => cb.OnDealLists(deals));
                }
            }
        }

        private static CallResult Ok()
        {
            return new CallResult(0, "");
        }

        private static CallResult Error(int code, string msg)
        {
            return new CallResult(code, msg);
        }

        public CallResult GetAllContractPropertys(out List<ContractProperty> props)
        {
            lock (service.Sync)
            {
                props = quotes.Values.Select(q => q.Contract.Property()).ToList();
                return Ok();
            }
        }

        public CallResult GetAllQuoteServer(List<string[]> tradeAccs, List<DirectLinkQuoteServer> _Servers)
        {
            if (_Servers == null)
            {
                return Error(-1, "服务器列表为空");
            }
            lock (service.Sync)
            {
                foreach (DirectLinkQuoteServer s in service.Data.QuoteServers)
                {
                    if (s.BrokerID == "")
                    {
                        _Servers.Add(ServerFor(s, ""));
                        continue;
                    }
                    // A broker's direct link is offered for each of its logged-in users.
                    foreach (string[] pair in (tradeAccs ?? new List<string[]>()).Where(p => p.Length > 1 && p[0] == s.BrokerID))
                    {
                        _Servers.Add(ServerFor(s, pair[1]));
                    }
                }
                return Ok();
            }
        }

        private DirectLinkQuoteServer ServerFor(DirectLinkQuoteServer s, string user)
        {
            DirectLinkQuoteServer copy = Copy.Of(s);
            TradeChannel channel = service.Data.Channels.FirstOrDefault(c => c.brokerId == s.BrokerID);
            copy.UserID = user;
            copy.InvestorID = user;
            copy.TradeServer = channel == null ? "" : string.Format("tcp://{0}:{1}", channel.ipList[0], channel.port);
            copy.ConnectState = connected && s.ServerName == serverName && user == serverUser ? "已连接" : "未连接";
            return copy;
        }

        public CallResult SetCurrentQuoteServer(DirectLinkQuoteServer _Server)
        {
            lock (service.Sync)
            {
                DirectLinkQuoteServer s = _Server == null ? null : service.Data.QuoteServers.FirstOrDefault(it => it.ServerName == _Server.ServerName);
                if (s == null)
                {
                    return Error(-1, "行情服务器不存在");
                }
                if (s.BrokerID != "")
                {
                    // A direct link logs in with a broker account of that broker.
                    BrokerAccount acc = service.Data.Accounts.FirstOrDefault(a => a.Account == _Server.UserID
                        && service.Data.Channels.Any(c => c.id == a.Channel && c.brokerId == s.BrokerID));
                    if (acc == null || acc.Password != _Server.Password)
                    {
                        return Error(-2, "直连行情登录失败: 账户或密码错误");
                    }
                }
                string old = serverName;
                serverName = s.ServerName;
                serverUser = s.BrokerID == "" ? "" : _Server.UserID;
                foreach (IMarketDataServerStatusNotify cb in statusSubs.ToList())
                {
                    CallbackThread.Post(() => cb.OnDisconnected("切换行情服务器: " + old));
                }
                Connect();
                return Ok();
            }
        }

        public bool SaveQuoteFile(string filePath)
        {
            try
            {
                lock (service.Sync)
                {
                    List<string> lines = new List<string>() { "# code,exchange,time,last,volume,openInterest,average,side" };
                    foreach (Quote q in quotes.Values)
                    {
                        lines.AddRange(q.History.Select(p => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2:yyyy-MM-dd HH:mm:ss},{3},{4},{5},{6},{7}",
                            q.Contract.Code.code, q.Contract.Code.exch, p.Time, p.Price, p.Volume, p.OpenInt, p.Average, p.Outside ? "B" : "S")));
                    }
                    File.WriteAllLines(filePath, lines);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("NativeBll SaveQuoteFile: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds the ticks of a saved quote file to the history of their contracts, so that charts
        /// show them; ticks already there (same time) are kept.
        /// </summary>
        public bool LoadQuoteFile(string filePath)
        {
            try
            {
                List<string[]> rows = File.ReadAllLines(filePath).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(',')).ToList();
                lock (service.Sync)
                {
                    foreach (IGrouping<string, string[]> g in rows.GroupBy(r => r[0]))
                    {
                        Quote q = Find(g.Key);
                        if (q == null)
                        {
                            continue;
                        }
                        HashSet<DateTime> known = new HashSet<DateTime>(q.History.Select(p => p.Time));
                        double prevOi = 0;
                        foreach (string[] r in g)
                        {
                            DateTime time = DateTime.ParseExact(r[2], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                            double oi = BackEndData.Num(r[5]);
                            if (known.Add(time))
                            {
                                q.History.Add(new TickPoint()
                                {
                                    Time = time,
                                    Price = BackEndData.Num(r[3]),
                                    Volume = BackEndData.Num(r[4]),
                                    OpenInt = oi,
                                    OpenIntChg = prevOi == 0 ? 0 : oi - prevOi,
                                    Average = BackEndData.Num(r[6]),
                                    Outside = r[7] == "B"
                                });
                            }
                            prevOi = oi;
                        }
                        q.History.Sort((a, b) => a.Time.CompareTo(b.Time));
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("NativeBll LoadQuoteFile: " + ex.Message);
                return false;
            }
        }

        public CallResult GetKlineByRange(CodeID codeId, TimeType timeType, DateTime beginTime, DateTime endTime, int maxCount, out List<KLine> _klines)
        {
            lock (service.Sync)
            {
                Quote q = Find(codeId.code);
                _klines = new List<KLine>();
                if (q == null)
                {
                    return Error(-1, "合约不存在");
                }
                _klines = Bars.Build(q.History, timeType).Where(b => b.time >= Bars.Start(beginTime, timeType) && b.time <= endTime).ToList();
                if (maxCount > 0 && _klines.Count > maxCount)
                {
                    _klines = _klines.Skip(_klines.Count - maxCount).ToList();
                }
                return Ok();
            }
        }

        public CallResult Subscribe(ICallbackConractPropertys pCallback)
        {
            lock (service.Sync)
            {
                if (!propertySubs.Contains(pCallback))
                {
                    propertySubs.Add(pCallback);
                    // A subscriber that comes after the connection gets the contracts at once.
                    if (connected)
                    {
                        List<ContractProperty> props = quotes.Values.Select(q => q.Contract.Property()).ToList();
                        CallbackThread.Post(() => pCallback.OnConractProperty(props));
                    }
                }
                return Ok();
            }
        }

        public CallResult Subscribe(IMarketDataServerStatusNotify pCallback)
        {
            lock (service.Sync)
            {
                if (!statusSubs.Contains(pCallback))
                {
                    statusSubs.Add(pCallback);
                }
                return Ok();
            }
        }

        public CallResult Subscribe(CodeID codeID, ICallbackMarketData pCallback)
        {
            return Subscribe(new List<CodeID>() { codeID }, pCallback);
        }

        /// <summary>
        /// Adds the codes to the callback's set and sends their latest ticks at once.
        /// </summary>
        public CallResult Subscribe(List<CodeID> codeIDs, ICallbackMarketData pCallback)
        {
            lock (service.Sync)
            {
                if (!connected)
                {
                    return Error(-1, "行情服务器未连接");
                }
                HashSet<string> codes;
                if (!tickSubs.TryGetValue(pCallback, out codes))
                {
                    codes = new HashSet<string>();
                    tickSubs.Add(pCallback, codes);
                }
                List<TickDeepLevel> ticks = new List<TickDeepLevel>();
                foreach (CodeID code in codeIDs)
                {
                    Quote q = Find(code.code);
                    if (q != null && codes.Add(code.code))
                    {
                        ticks.Add(q.Snapshot());
                    }
                }
                if (ticks.Count > 0)
                {
                    CallbackThread.Post(() => pCallback.OnMarketData(ticks));
                }
                return Ok();
            }
        }

        public CallResult Subscribe(CodeID codeID, TimeType timeType, int maxCount, ICallbackKLine pCallback)
        {
            return SubscribeKLine(codeID, timeType, pCallback, bars => maxCount > 0 && bars.Count > maxCount ? bars.Skip(bars.Count - maxCount).ToList() : bars);
        }

        public CallResult Subscribe(CodeID codeID, TimeType timeType, DateTime beginTime, ICallbackKLine pCallback)
        {
            return SubscribeKLine(codeID, timeType, pCallback, bars => bars.Where(b => b.time >= Bars.Start(beginTime, timeType)).ToList());
        }

        /// <summary>
        /// Sends the bars built so far, then the current bar after every tick (same time: an update).
        /// </summary>
        private CallResult SubscribeKLine(CodeID codeID, TimeType timeType, ICallbackKLine pCallback, Func<List<KLine>, List<KLine>> select)
        {
            lock (service.Sync)
            {
                Quote q = Find(codeID.code);
                if (q == null)
                {
                    return Error(-1, "合约不存在");
                }
                List<KLine> all = Bars.Build(q.History, timeType);
                List<KLine> bars = select(all);
                klineSubs.Add(new KLineSub() { Code = codeID, Type = timeType, Callback = pCallback, Bars = all.Skip(Math.Max(0, all.Count - 1)).ToList() });
                CallbackThread.Post(() => pCallback.OnKLines(bars));
                return Ok();
            }
        }

        public CallResult Subscribe(CodeID codeID, ICallbackTimeSale pCallback)
        {
            lock (service.Sync)
            {
                Quote q = Find(codeID.code);
                if (q == null)
                {
                    return Error(-1, "合约不存在");
                }
                saleSubs.Add(new KeyValuePair<string, ICallbackTimeSale>(codeID.code, pCallback));
                List<TimeSale> sales = Bars.Sales(q, -1);
                CallbackThread.Post(() => pCallback.OnTimeSales(sales));
                return Ok();
            }
        }

        public CallResult Subscribe(CodeID codeID, ICallbackDealList pCallback)
        {
            lock (service.Sync)
            {
                Quote q = Find(codeID.code);
                if (q == null)
                {
                    return Error(-1, "合约不存在");
                }
                dealSubs.Add(new KeyValuePair<string, ICallbackDealList>(codeID.code, pCallback));
                List<DealList> deals = q.History.Skip(Math.Max(0, q.History.Count - 100)).Select(Bars.Deal).ToList();
                CallbackThread.Post(() => pCallback.OnDealLists(deals));
                return Ok();
            }
        }

        public CallResult UnSubscriber(ICallbackConractPropertys pCallback)
        {
            lock (service.Sync)
            {
                propertySubs.Remove(pCallback);
                return Ok();
            }
        }

        public CallResult UnSubscriber(IMarketDataServerStatusNotify pCallback)
        {
            lock (service.Sync)
            {
                statusSubs.Remove(pCallback);
                return Ok();
            }
        }

        public CallResult UnSubscriber(CodeID codeID, ICallbackMarketData pCallback)
        {
            return UnSubscriber(new List<CodeID>() { codeID }, pCallback);
        }

        public CallResult UnSubscriber(List<CodeID> codeIDs, ICallbackMarketData pCallback)
        {
            lock (service.Sync)
            {
                HashSet<string> codes;
                if (pCallback != null && tickSubs.TryGetValue(pCallback, out codes))
                {
                    codeIDs.ForEach(c => codes.Remove(c.code));
                    if (codes.Count == 0)
                    {
                        tickSubs.Remove(pCallback);
                    }
                }
                return Ok();
            }
        }

        public CallResult UnSubscriber(CodeID codeID, TimeType timeType, ICallbackKLine pCallback)
        {
            lock (service.Sync)
            {
                klineSubs.RemoveAll(s => s.Code.code == codeID.code && s.Type == timeType && s.Callback == pCallback);
                return Ok();
            }
        }

        public CallResult UnSubscriber(CodeID codeID, ICallbackTimeSale pCallback)
        {
            lock (service.Sync)
            {
                saleSubs.RemoveAll(s => s.Key == codeID.code && s.Value == pCallback);
                return Ok();
            }
        }

        public CallResult UnSubscriber(CodeID codeID, ICallbackDealList pCallback)
        {
            lock (service.Sync)
            {
                dealSubs.RemoveAll(s => s.Key == codeID.code && s.Value == pCallback);
                return Ok();
            }
        }
    }

    /// <summary>
    /// Bars, time sales and deals built from replayed ticks.
    /// </summary>
    internal static class Bars
    {
        /// <summary>
        /// The start of the bar that holds the time.
        /// </summary>
        public static DateTime Start(DateTime t, TimeType type)
        {
            DateTime second = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
            switch (type)
            {
                case TimeType.S1: return second;
                case TimeType.S10: return second.AddSeconds(-(t.Second % 10));
                case TimeType.M1: return second.AddSeconds(-t.Second);
                case TimeType.M5: return second.AddSeconds(-t.Second).AddMinutes(-(t.Minute % 5));
                case TimeType.M15: return second.AddSeconds(-t.Second).AddMinutes(-(t.Minute % 15));
                case TimeType.M30: return second.AddSeconds(-t.Second).AddMinutes(-(t.Minute % 30));
                case TimeType.H1: return t.Date.AddHours(t.Hour);
                case TimeType.H4: return t.Date.AddHours(t.Hour - t.Hour % 4);
                case TimeType.D1: return t.Date;
                case TimeType.W1: return t.Date.AddDays(-(((int)t.DayOfWeek + 6) % 7));
                case TimeType.MON1: return new DateTime(t.Year, t.Month, 1);
                default: return t;
            }
        }

        /// <summary>
        /// Puts a tick into the last bar when it falls in its period, otherwise starts a new bar.
        /// </summary>
        public static void Add(List<KLine> bars, TickPoint p, TimeType type)
        {
            DateTime start = Start(p.Time, type);
            int last = bars.Count - 1;
            if (last >= 0 && bars[last].time == start && type != TimeType.TICK)
            {
                KLine b = bars[last];
                b.high = Math.Max(b.high, p.Price);
                b.low = Math.Min(b.low, p.Price);
                b.close = p.Price;
                b.vol += (long)p.Volume;
                b.openint = (long)p.OpenInt;
                bars[last] = b;
            }
            else
            {
                bars.Add(new KLine() { time = start, open = p.Price, high = p.Price, low = p.Price, close = p.Price, vol = (long)p.Volume, openint = (long)p.OpenInt });
            }
        }

        public static List<KLine> Build(IEnumerable<TickPoint> points, TimeType type)
        {
            List<KLine> bars = new List<KLine>();
            foreach (TickPoint p in points)
            {
                Add(bars, p, type);
            }
            return bars;
        }

        /// <summary>
        /// One point a minute; with an index, only the minute of that tick.
        /// </summary>
        public static List<TimeSale> Sales(Quote q, int index)
        {
            IEnumerable<TickPoint> points = q.History;
            if (index >= 0)
            {
                DateTime minute = Start(q.History[index].Time, TimeType.M1);
                points = q.History.Take(index + 1).Where(p => Start(p.Time, TimeType.M1) == minute);
            }
            return points.GroupBy(p => Start(p.Time, TimeType.M1)).Select(g => new TimeSale()
            {
                time = g.Key,
                price = g.Last().Price,
                avgPrice = g.Last().Average,
                volume = g.Sum(p => p.Volume),
                openInt = g.Last().OpenInt,
                openIntChg = g.Last().OpenInt - q.PreOpenInt
            }).ToList();
        }

        public static DealList Deal(TickPoint p)
        {
            return new DealList()
            {
                time = p.Time,
                insideout = p.Outside ? DealListType.Outside : DealListType.Inside,
                price = p.Price,
                volume = p.Volume,
                openInt = p.OpenInt,
                openIntChg = p.OpenIntChg
            };
        }
    }
}
