// Stand-in for the native back-end DLL: its trade side (ITradeCenterClr) and the broker servers
// behind it. It keeps each broker account's capital, positions, orders and trades, fills orders
// against the replayed quotes, and moves money between the bank and the futures account.
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    public class TradeCenter : ITradeCenterClr
    {
        internal class Position
        {
            public Contract Contract;
            public AimType Aim;
            public int Long, Short;
            public double LongAvg, ShortAvg;
        }

        internal class Account
        {
            public BrokerAccount Data;
            public TradeAccountID Id;
            public bool IsLogin;
            public double Deposit, Withdraw, CloseProfit, Fee;
            public Dictionary<string, Position> Positions = new Dictionary<string, Position>();
            public List<Order> Orders = new List<Order>();
            public List<Trade> Trades = new List<Trade>();
        }

        private readonly TradeService service;
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private ITradeDataCallbackClr callback;
        private int orderSeq;
        private int tradeSeq;

        /// <summary>
        /// Raised under the service lock when an order fills, for the monitors and strategies.
        /// </summary>
        internal event Action<Account, Order> OrderFilled;

        internal TradeCenter(TradeService service)
        {
            this.service = service;
            foreach (BrokerAccount data in service.Data.Accounts)
            {
                accounts.Add(data.LoginId, new Account() { Data = data, Id = new TradeAccountID(new InterLoginId(data.LoginId), data.Account) });
            }
            service.Quotes.Ticked += OnTick;
        }

        internal Account Find(string loginId)
        {
            Account a;
            return loginId != null && accounts.TryGetValue(loginId, out a) ? a : null;
        }

        internal Account Find(TradeAccountID id)
        {
            Account a = id == null ? null : Find(id.userId.id);
            return a != null && a.Id.tradeId == id.tradeId ? a : null;
        }

        private void Post(Action<ITradeDataCallbackClr> call)
        {
            ITradeDataCallbackClr cb = callback;
            if (cb != null)
            {
                CallbackThread.Post(() => call(cb));
            }
        }

        private static RspResult Rsp(int code, string msg)
        {
            return new RspResult() { errCode = code, errMsg = msg };
        }

        public void SetTradeDataCallback(ITradeDataCallbackClr pCallback)
        {
            lock (service.Sync)
            {
                callback = pCallback;
            }
        }

        public CallResult GetTradeAccountList(out List<TradeUser> tradeAccList)
        {
            lock (service.Sync)
            {
                tradeAccList = service.TradeUsers();
                return TradeService.Ok();
            }
        }

        /// <summary>
        /// Answers with OnUserLogin; after a login the account, its capital, positions, orders and
        /// trades follow.
        /// </summary>
        public CallResult Login(InterLoginId userId, string password)
        {
            lock (service.Sync)
            {
                Account a = Find(userId.id);
                RspResult rsp = a == null ? Rsp(1, "账户不存在") : a.Data.Password != password ? Rsp(2, "密码错误") : Rsp(0, "登录成功");
                if (rsp.errCode == 0)
                {
                    a.IsLogin = true;
                }
                Post(cb => cb.OnUserLogin(userId, rsp));
                if (rsp.errCode == 0)
                {
                    TradeAccountID id = a.Id;
                    Capital capital = Capital(a);
                    Post(cb => cb.OnAddTradeAccount(id));
                    Post(cb => cb.OnAddAccount(capital));
                    foreach (Position p in a.Positions.Values)
                    {
                        PositionSizeRecord record = Record(a, p);
                        Post(cb => cb.OnAddPositionsize(record));
                    }
                    foreach (Order o in a.Orders.Select(Copy.Of))
                    {
                        Post(cb => cb.OnAddOrder(o));
                    }
                    foreach (Trade t in a.Trades)
                    {
                        Post(cb => cb.OnAddTrade(t));
                    }
                }
                return new CallResult(rsp.errCode, rsp.errMsg);
            }
        }

        public CallResult Logout(InterLoginId userId)
        {
            lock (service.Sync)
            {
                Account a = Find(userId.id);
                if (a == null || !a.IsLogin)
                {
                    return TradeService.Error(1, "账户未登录");
                }
                a.IsLogin = false;
                Post(cb => cb.OnUserLogout(userId));
                return TradeService.Ok();
            }
        }

        internal void LogoutAll()
        {
            foreach (Account a in accounts.Values)
            {
                a.IsLogin = false;
            }
        }

        public CallResult ChangePassword(InterLoginId userId, string oldPasswd, string newPasswd)
        {
            lock (service.Sync)
            {
                Account a = Find(userId.id);
                RspResult rsp = a == null || !a.IsLogin ? Rsp(1, "账户未登录")
                    : a.Data.Password != oldPasswd ? Rsp(2, "原密码错误")
                    : string.IsNullOrEmpty(newPasswd) ? Rsp(3, "新密码不能为空")
                    : Rsp(0, "");
                if (rsp.errCode == 0)
                {
                    a.Data.Password = newPasswd;
                }
                Post(cb => cb.OnChangePassword(userId, rsp));
                return new CallResult(rsp.errCode, rsp.errMsg);
            }
        }

        public CallResult ReqPlaceOrder(List<PlaceOrder> orders)
        {
            lock (service.Sync)
            {
                CallResult result = TradeService.Ok();
                foreach (PlaceOrder po in orders ?? new List<PlaceOrder>())
                {
                    Order order;
                    CallResult r = Place(po, out order);
                    if (!r.Succcess)
                    {
                        result = r;
                    }
                }
                return result;
            }
        }

        public CallResult ReqPlaceOrder(PlaceOrder order)
        {
            Order placed;
            return Place(order, out placed);
        }

        /// <summary>
        /// Checks and adds an order (OnAddOrder), or answers OnRspInsertOrder with the error. A
        /// market order, or a limit the last price has already crossed, fills at once.
        /// </summary>
        internal CallResult Place(PlaceOrder po, out Order order)
        {
            lock (service.Sync)
            {
                order = null;
                Account a;
                Quote q;
                PositionType psType;
                double price;
                CallResult check = Check(po, out a, out q, out psType, out price);
                if (!check.Succcess)
                {
                    RejectInsert(po, Rsp(check.errCode, check.errMsg));
                    return check;
                }
                orderSeq++;
                order = new Order()
                {
                    codeId = q.Contract.Code,
                    tradeAcc = a.Id,
                    orderNo = orderSeq.ToString("D8"),
                    localOrderNo = orderSeq.ToString(),
                    tradeDate = DateTime.Today.ToString("yyyyMMdd"),
                    insertTime = DateTime.Now,
                    failReason = "",
                    direct = po.detail.direct,
                    aimType = po.detail.aimType,
                    orderPriceType = po.detail.orderPriceType,
                    psType = psType,
                    status = OrderStatus.Unfilled,
                    price = price,
                    orderVolume = po.quantity,
                    clientOrderFlag = po.clientOrderFlag ?? "",
                    orderSource = po.detail.orderSource ?? ""
                };
                a.Orders.Add(order);
                if (IsMarket(order) || Crossed(order, q.Last))
                {
                    Fill(a, order, IsMarket(order) ? price : order.direct == Direct.Buy ? Math.Min(price, q.Last) : Math.Max(price, q.Last));
                }
                else if (a.IsLogin)
                {
                    Order copy = Copy.Of(order);
                    Capital capital = Capital(a);
                    Post(cb => cb.OnAddOrder(copy));
                    Post(cb => cb.OnAddAccount(capital));
                }
                return TradeService.Ok();
            }
        }

        internal void RejectInsert(PlaceOrder po, RspResult rsp)
        {
            if (po != null && po.detail != null)
            {
                Post(cb => cb.OnRspInsertOrder(po, rsp));
            }
        }

        private CallResult Check(PlaceOrder po, out Account a, out Quote q, out PositionType psType, out double price)
        {
            a = null;
            q = null;
            psType = PositionType.Open;
            price = 0;
            if (po == null || po.detail == null)
            {
                return TradeService.Error(-1, "委托无效");
            }
            a = Find(po.tradeAcc);
            if (a == null || !a.IsLogin)
            {
                return TradeService.Error(-2, "交易账户未登录");
            }
            q = service.Quotes.Find(po.detail.codeId.code);
            if (q == null)
            {
                return TradeService.Error(-3, "合约不存在");
            }
            if (po.quantity <= 0)
            {
                return TradeService.Error(-4, "委托数量必须大于0");
            }
            if (po.detail.direct != Direct.Buy && po.detail.direct != Direct.Sell)
            {
                return TradeService.Error(-5, "买卖方向无效");
            }
            Contract c = q.Contract;
            bool market = po.detail.orderPriceType == OrderPriceType.AnyPrice || po.detail.orderPriceType == OrderPriceType.BestPrice;
            price = market ? q.Opponent(po.detail.direct) : po.detail.price;
            if (price < c.LowerLimit || price > c.UpperLimit)
            {
                return TradeService.Error(-6, "委托价格超出涨跌停板");
            }
            int closable = Closable(a, c.Code.code, po.detail.direct);
            psType = po.detail.psType == PositionType.Cover ? PositionType.Cover
                : po.detail.psType == PositionType.Auto && closable >= po.quantity ? PositionType.Cover
                : PositionType.Open;
            if (psType == PositionType.Cover)
            {
                if (po.quantity > closable)
                {
                    return TradeService.Error(-7, "可平仓位不足");
                }
            }
            else if (price * po.quantity * c.Multiplier * c.MarginRate + c.Fee * po.quantity > Capital(a).availbaleTrade + 1e-6)
            {
                return TradeService.Error(-8, "可用资金不足");
            }
            return TradeService.Ok();
        }

        private static bool IsMarket(Order o)
        {
            return o.orderPriceType == OrderPriceType.AnyPrice || o.orderPriceType == OrderPriceType.BestPrice;
        }

        private static bool Crossed(Order o, double last)
        {
            return o.direct == Direct.Buy ? last <= o.price : last >= o.price;
        }

        internal static bool Working(Order o)
        {
            return o.status == OrderStatus.Unfilled || o.status == OrderStatus.PartiallyFilled;
        }

        /// <summary>
        /// The lots an order of this direction can close: the opposite position less what working
        /// cover orders already hold.
        /// </summary>
        internal int Closable(Account a, string code, Direct orderDirect)
        {
            Position p;
            int held = a.Positions.TryGetValue(code, out p) ? (orderDirect == Direct.Sell ? p.Long : p.Short) : 0;
            return held - Frozen(a, code, orderDirect);
        }

        private static int Frozen(Account a, string code, Direct orderDirect)
        {
            return a.Orders.Where(o => Working(o) && o.psType == PositionType.Cover && o.codeId.code == code && o.direct == orderDirect)
                .Sum(o => o.orderVolume - o.filledVolume);
        }

        /// <summary>
        /// Fills the whole order: OnAddOrder, OnAddTrade, OnAddPositionsize (or OnDelPositionsize
        /// when nothing is left) and OnAddAccount.
        /// </summary>
        private void Fill(Account a, Order o, double price)
        {
            Contract c = service.Quotes.Find(o.codeId.code).Contract;
            int vol = o.orderVolume - o.filledVolume;
            o.status = OrderStatus.Filled;
            o.filledVolume = o.orderVolume;
            o.fillPrice = price;
            o.tradeCost = price * o.orderVolume * c.Multiplier;
            tradeSeq++;
            Trade t = new Trade()
            {
                tradeAcc = a.Id,
                codeId = o.codeId,
                directType = o.direct,
                direct = o.direct,
                tradeNo = tradeSeq.ToString("D8"),
                orderSysID = o.orderNo,
                userOrderLocalID = o.localOrderNo,
                psType = o.psType,
                aimType = o.aimType,
                tradePrice = price,
                tradeVolume = vol,
                tradeTime = DateTime.Now,
                orederSource = o.orderSource
            };
            a.Trades.Add(t);

            Position p;
            if (!a.Positions.TryGetValue(c.Code.code, out p))
            {
                p = new Position() { Contract = c, Aim = o.aimType };
                a.Positions.Add(c.Code.code, p);
            }
            // A buy opens or a sell covers a long; a sell opens or a buy covers a short.
            bool longSide = (o.direct == Direct.Buy) == (o.psType == PositionType.Open);
            if (o.psType == PositionType.Open)
            {
                if (longSide)
                {
                    p.LongAvg = (p.LongAvg * p.Long + price * vol) / (p.Long + vol);
                    p.Long += vol;
                }
                else
                {
                    p.ShortAvg = (p.ShortAvg * p.Short + price * vol) / (p.Short + vol);
                    p.Short += vol;
                }
            }
            else if (longSide)
            {
                a.CloseProfit += (price - p.LongAvg) * vol * c.Multiplier;
                p.Long -= vol;
                p.LongAvg = p.Long == 0 ? 0 : p.LongAvg;
            }
            else
            {
                a.CloseProfit += (p.ShortAvg - price) * vol * c.Multiplier;
                p.Short -= vol;
                p.ShortAvg = p.Short == 0 ? 0 : p.ShortAvg;
            }
            a.Fee += c.Fee * vol;

            PositionSizeRecord record = Record(a, p);
            bool closed = p.Long == 0 && p.Short == 0;
            if (closed)
            {
                a.Positions.Remove(c.Code.code);
            }
            if (a.IsLogin)
            {
                Order copy = Copy.Of(o);
                Capital capital = Capital(a);
                Post(cb => cb.OnAddOrder(copy));
                Post(cb => cb.OnAddTrade(t));
                if (closed)
                {
                    Post(cb => cb.OnDelPositionsize(record));
                }
                else
                {
                    Post(cb => cb.OnAddPositionsize(record));
                }
                Post(cb => cb.OnAddAccount(capital));
            }
            if (OrderFilled != null)
            {
                OrderFilled(a, o);
            }
        }

        /// <summary>
        /// Cancels the working orders whose account's entrust assistant waited long enough for
        /// them, fills the working orders the tick crossed, then sends the holders of the contract
        /// their position and capital at the new price.
        /// </summary>
        private void OnTick(Quote q)
        {
            string code = q.Contract.Code.code;
            foreach (Account a in accounts.Values)
            {
                TradeSettingParam settings = service.Config.GetUserTradeParamsSetting(a.Id);
                EntrustAssistant assistant = settings == null ? null : settings.entrustAssistant;
                if (assistant != null && assistant.enable && assistant.unfilledCancel)
                {
                    foreach (Order o in a.Orders.Where(o => Working(o) && o.codeId.code == code && (DateTime.Now - o.insertTime).TotalSeconds >= assistant.cancelDelay).ToList())
                    {
                        Cancel(a, o);
                    }
                }
                foreach (Order o in a.Orders.Where(o => Working(o) && o.codeId.code == code && Crossed(o, q.Last)).ToList())
                {
                    Fill(a, o, o.direct == Direct.Buy ? Math.Min(o.price, q.Last) : Math.Max(o.price, q.Last));
                }
                Position p;
                if (a.IsLogin && a.Positions.TryGetValue(code, out p))
                {
                    PositionSizeRecord record = Record(a, p);
                    Capital capital = Capital(a);
                    Post(cb => cb.OnAddPositionsize(record));
                    Post(cb => cb.OnAddAccount(capital));
                }
            }
        }

        internal Capital Capital(Account a)
        {
            double margin = 0, frozen = 0, profit = 0, total = 0, net = 0;
            foreach (Position p in a.Positions.Values)
            {
                Contract c = p.Contract;
                double last = service.Quotes.Find(c.Code.code).Last;
                margin += (p.Long * p.LongAvg + p.Short * p.ShortAvg) * c.Multiplier * c.MarginRate;
                profit += ((last - p.LongAvg) * p.Long + (p.ShortAvg - last) * p.Short) * c.Multiplier;
                total += (p.Long + p.Short) * last * c.Multiplier;
                net += (p.Long - p.Short) * last * c.Multiplier;
            }
            foreach (Order o in a.Orders.Where(o => Working(o) && o.psType == PositionType.Open))
            {
                Contract c = service.Quotes.Find(o.codeId.code).Contract;
                frozen += o.price * (o.orderVolume - o.filledVolume) * c.Multiplier * c.MarginRate;
            }
            double balance = a.Data.Capital + a.Deposit - a.Withdraw + a.CloseProfit + profit - a.Fee;
            double available = balance - margin - frozen;
            return new Capital()
            {
                tradeAcccount = a.Id,
                preBalance = a.Data.Capital,
                preCloseBalance = a.Data.Capital,
                balance = balance,
                availbaleTrade = available,
                avalbaleWithdraw = Math.Max(0, available - Math.Max(0, profit)),
                margin = margin,
                frozenMargin = frozen,
                deposite = a.Deposit,
                withdraw = a.Withdraw,
                fee = a.Fee,
                positionProfit = profit,
                closeProfit = a.CloseProfit,
                risk = balance > 0 ? margin / balance : 0,
                totalMarketValue = total,
                netMarketValue = net,
                totalLever = balance > 0 ? total / balance : 0,
                netLever = balance > 0 ? net / balance : 0,
                netAbsLever = balance > 0 ? Math.Abs(net) / balance : 0,
                comment = service.Config.Comment(a.Id)
            };
        }

        internal PositionSizeRecord Record(Account a, Position p)
        {
            Contract c = p.Contract;
            double last = service.Quotes.Find(c.Code.code).Last;
            double balance = Capital(a).balance;
            Func<int, double, int, Direct, PositionSizeValue> side = (n, avg, sign, coverDirect) => new PositionSizeValue()
            {
                total = n,
                today = n,
                avgPrice = avg,
                todayCost = avg * n * c.Multiplier,
                frozenClose = Frozen(a, c.Code.code, coverDirect),
                profit = sign * (last - avg) * n * c.Multiplier,
                marketValue = last * n * c.Multiplier,
                lever = balance > 0 ? last * n * c.Multiplier / balance : 0
            };
            PositionSizeValue longValue = side(p.Long, p.LongAvg, 1, Direct.Sell);
            PositionSizeValue shortValue = side(p.Short, p.ShortAvg, -1, Direct.Buy);
            double netValue = longValue.marketValue - shortValue.marketValue;
            return new PositionSizeRecord()
            {
                codeId = c.Code,
                tradeAcc = a.Id,
                aimType = p.Aim,
                lastPrice = last,
                chgClosePercent = Math.Round((last - c.PreSettle) / c.PreSettle * 100, 2),
                Long = longValue,
                Short = shortValue,
                netMarketValue = netValue,
                netLever = balance > 0 ? netValue / balance : 0,
                netAbsLever = balance > 0 ? Math.Abs(netValue) / balance : 0,
                totalLever = balance > 0 ? (longValue.marketValue + shortValue.marketValue) / balance : 0,
                holdProfit = longValue.profit + shortValue.profit,
                totalPosition = p.Long + p.Short,
                netPosition = p.Long - p.Short,
                avgPrice = p.Long >= p.Short ? p.LongAvg : p.ShortAvg
            };
        }

        /// <summary>
        /// Cancels a working order (status Cancelled), or answers OnRspCancelOrder with the error.
        /// </summary>
        public CallResult ReqCancelOrder(CancelOrder cancelOrder)
        {
            lock (service.Sync)
            {
                Account a = cancelOrder == null ? null : Find(cancelOrder.tradeAcc);
                Order o = a == null ? null : a.Orders.FirstOrDefault(it => it.localOrderNo == cancelOrder.localOrderNo && it.codeId.code == cancelOrder.codeId.code);
                string error = a == null || !a.IsLogin ? "交易账户未登录"
                    : o == null ? "委托不存在"
                    : !Working(o) ? "委托已成交或已撤销，不能撤单"
                    : null;
                if (error != null)
                {
                    CancelOrderRsp rsp = new CancelOrderRsp()
                    {
                        tradeAcc = cancelOrder == null ? null : cancelOrder.tradeAcc,
                        codeId = cancelOrder == null ? new CodeID() : cancelOrder.codeId,
                        sysOrderId = o == null ? "" : o.orderNo,
                        localOrderId = cancelOrder == null ? "" : cancelOrder.localOrderNo
                    };
                    RspResult result = Rsp(-1, error);
                    Post(cb => cb.OnRspCancelOrder(rsp, result));
                    return TradeService.Error(-1, error);
                }
                Cancel(a, o);
                return TradeService.Ok();
            }
        }

        internal void Cancel(Account a, Order o)
        {
            o.status = OrderStatus.Cancelled;
            if (a.IsLogin)
            {
                Order copy = Copy.Of(o);
                Capital capital = Capital(a);
                Post(cb => cb.OnAddOrder(copy));
                Post(cb => cb.OnAddAccount(capital));
            }
        }

        private IEnumerable<BankAccount> Banks(Account a)
        {
            return service.Data.Banks.Where(b => b.Channel == a.Data.Channel && b.Account == a.Data.Account);
        }

        /// <summary>
        /// Answers OnRspQryAccountregister once for each bank account bound to the account.
        /// </summary>
        public CallResult ReqAllBankAccount(TradeAccountID tradeAccount)
        {
            lock (service.Sync)
            {
                Account a = Find(tradeAccount);
                List<BankAccount> banks = a == null || !a.IsLogin ? new List<BankAccount>() : Banks(a).ToList();
                if (banks.Count == 0)
                {
                    RspResult rsp = Rsp(-1, a == null || !a.IsLogin ? "交易账户未登录" : "未绑定银行账户");
                    Post(cb => cb.OnRspError(rsp));
                    return TradeService.Error(rsp.errCode, rsp.errMsg);
                }
                TradeChannel channel = service.Data.Channels.First(c => c.id == a.Data.Channel);
                foreach (BankAccount b in banks)
                {
                    AccountregisterFieldClr field = new AccountregisterFieldClr()
                    {
                        BankID = b.BankId,
                        BankBranchID = b.BranchId,
                        BankAccount = b.BankAccountNo,
                        BrokerID = channel.brokerId,
                        BrokerBranchID = b.BrokerBranchId,
                        AccountID = a.Data.Account,
                        CurrencyID = b.Currency
                    };
                    Post(cb => cb.OnRspQryAccountregister(field));
                }
                return TradeService.Ok();
            }
        }

        public CallResult ReqBankAccountName(TradeAccountID tradeAccount, BankCardClr _bankField)
        {
            lock (service.Sync)
            {
                Account a = Find(tradeAccount);
                BankAccount bank = a == null || _bankField == null ? null : Banks(a).FirstOrDefault(b => b.BankId == _bankField.BankID && b.BranchId == _bankField.BankBrchID);
                if (bank == null)
                {
                    RspResult rsp = Rsp(-1, "银行不存在");
                    Post(cb => cb.OnRspError(rsp));
                    return TradeService.Error(rsp.errCode, rsp.errMsg);
                }
                BankCardClr card = new BankCardClr() { BankID = bank.BankId, BankBrchID = bank.BranchId, BankName = bank.BankName };
                Post(cb => cb.OnRspBankCard(card));
                return TradeService.Ok();
            }
        }

        public CallResult ReqFromBankToFutureByFuture(TradeAccountID tradeAccount, TransferFieldClr _transfer)
        {
            return Transfer(tradeAccount, _transfer, true);
        }

        public CallResult ReqFromFutureToBankByFuture(TradeAccountID tradeAccount, TransferFieldClr _transfer)
        {
            return Transfer(tradeAccount, _transfer, false);
        }

        /// <summary>
        /// Moves money between the bank balance and the capital once the bank password and the fund
        /// password (the account's) are right; answers OnRspFrom…, then OnAddAccount.
        /// </summary>
        private CallResult Transfer(TradeAccountID tradeAccount, TransferFieldClr transfer, bool toFutures)
        {
            lock (service.Sync)
            {
                Account a = Find(tradeAccount);
                BankAccount bank = a == null || transfer == null ? null : Banks(a).FirstOrDefault(b => b.BankAccountNo == transfer.BankAccount);
                double amount = transfer == null ? 0 : transfer.TradeAmount;
                string error = a == null || !a.IsLogin ? "交易账户未登录"
                    : bank == null ? "银行账户未绑定"
                    : transfer.BankPassWord != bank.Password ? "银行密码错误"
                    : transfer.Password != a.Data.Password ? "资金密码错误"
                    : amount <= 0 ? "转账金额必须大于0"
                    : toFutures && bank.Balance < amount ? "银行余额不足"
                    : !toFutures && Capital(a).avalbaleWithdraw < amount ? "可取资金不足"
                    : null;
                RspResult rsp = Rsp(error == null ? 0 : -1, error ?? string.Format("{0}成功: {1:F2}", toFutures ? "银行转期货" : "期货转银行", amount));
                if (error == null)
                {
                    bank.Balance += toFutures ? -amount : amount;
                    a.Deposit += toFutures ? amount : 0;
                    a.Withdraw += toFutures ? 0 : amount;
                }
                if (toFutures)
                {
                    Post(cb => cb.OnRspFromBankToFutureByFuture(rsp));
                }
                else
                {
                    Post(cb => cb.OnRspFromFutureToBankByFuture(rsp));
                }
                if (error == null)
                {
                    Capital capital = Capital(a);
                    Post(cb => cb.OnAddAccount(capital));
                }
                return new CallResult(rsp.errCode, rsp.errMsg);
            }
        }

        // No caller: the account's data is pushed after the login.
        public CallResult ReqCapital(TradeAccountID tradeAccount)
        {
            return new CallResult();
        }

        public CallResult ReqQuryDeal(TradeAccountID tradeAccount)
        {
            return new CallResult();
        }

        public CallResult ReqQuryOrders(TradeAccountID tradeAccount)
        {
            return new CallResult();
        }

        public CallResult ReqQuryPositionSize(TradeAccountID tradeAccount)
        {
            return new CallResult();
        }
    }
}
