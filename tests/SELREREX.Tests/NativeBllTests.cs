/*
 * Drives the back end through the shared DataManager singleton. Each test logs in or connects,
 * acts through the services DataManager exposes (TradeService, TradeCenterClr, ChuringTool,
 * ModelTradingClr, MultiPlaceOrder and others), and then polls the DataCenter stores with WaitFor
 * until the pushed results show up. Market data moves only when a test calls Step, which replays
 * one tick and waits for it to land. Status texts sent through the MVVM Light Messenger are
 * collected in one static list that Said searches. The DataManager, its stores and that list are
 * shared by all tests and never reset, so each test cleans up what later tests on the same account
 * would trip over.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using Xunit;

namespace SELREREX.Tests
{
    /// <summary>
    /// The jobs that end in the back end, through DataManager.Instance as the program joins it,
    /// against the NativeBll stand-in. The replay timer is stopped; the tests step it.
    /// </summary>
    [Collection("NativeBll")]
    public class NativeBllTests
    {
        /// <summary>
        /// Gathers the StatusInfo of every IndicatorInfo message for the whole run and is never
        /// cleared, so Said can also match a text that an earlier test caused; every access locks
        /// the list itself.
        /// </summary>
        static readonly List<string> messages = new List<string>();

        static NativeBllTests()
        {
            // This is set before anything else touches the market side, so ticks advance only when
            // a test calls Step.
            Market.ReplayInterval = 0;
            // DataCenter creates each store on first use without a lock; make them here, before any
            // callback thread can race the tests to it.
            DataCenter dc = DM.DataCenter;
            // Only reading each property matters here; the array and the list are thrown away.
            new object[] { dc.TradeAccountData, dc.CapitalData, dc.PsData, dc.OrderData, dc.TradeData, dc.ContractPropertyData, dc.BankInfoData,
                dc.MarketDataDeepLevelData, dc.ConditionOrderData, dc.MonitorItemData, dc.TradeUserData, dc.ModelTradeData }.ToList();
            // The static list is the recipient, so it stays reachable for the whole run; MVVM
            // Light keeps recipients only weakly, and a recipient that was collected would lose
            // the registration.
            Messenger.Default.Register<IndicatorInfo>(messages, OnMessage);
        }

        static void OnMessage(IndicatorInfo info)
        {
            lock (messages)
            {
                messages.Add(info.StatusInfo);
            }
        }

        static DataManager DM
        {
            get { return DataManager.Instance; }
        }

        static NativeBll.MarketDataCenter Market
        {
            get { return (NativeBll.MarketDataCenter)DM.MarketDataCenter; }
        }

        /// <summary>
        /// Polls the condition every 10 ms and returns false once more than ms milliseconds (5000
        /// by default) have passed, instead of throwing, so callers wrap it in Assert.True; the
        /// condition runs at least once and any exception from it propagates.
        /// </summary>
        static bool WaitFor(Func<bool> condition, int ms = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > ms)
                {
                    return false;
                }
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Succeeds when any collected message contains text as a substring within the WaitFor
        /// timeout; null messages are skipped.
        /// </summary>
        static bool Said(string text)
        {
            return WaitFor(() => { lock (messages) { return messages.Any(m => m != null && m.Contains(text)); } });
        }

        /// <summary>
        /// Copies the list while holding a lock on the list object, so iterating the copy cannot
        /// clash with a writer that locks the same object.
        /// </summary>
        static List<T> Snap<T>(List<T> list)
        {
            lock (list)
            {
                return list.ToList();
            }
        }

        /// <summary>
        /// The platform login of job 1: MTPLogin, InitSystem, SubscribeAll, MarketQuotationLogin.
        /// </summary>
        static void Connect()
        {
            // The steps must come in this order: the platform login has to succeed (errCode 0)
            // before InitSystem and the subscriptions, and the final wait for an IF2509 tick with
            // a positive last price means later Tick calls find data.
            Assert.Equal(0, DM.TradeService.MTPLogin("trader", "trader123").errCode);
            DM.TradeService.InitSystem();
            DM.SubscribeAll();
            Assert.True(DM.TradeService.MarketQuotationLogin("trader", "trader123").Succcess);
            Assert.True(WaitFor(() => Tick("IF2509") != null && Tick("IF2509").last > 0));
        }

        /// <summary>
        /// Returns null while the code has no entry in the store.
        /// </summary>
        static TickDeepLevel Tick(string code)
        {
            // GeTickDeepLevelEntity reads without the lock the callbacks write under, so take it here.
            MarketDataDeepLevelData data = DM.DataCenter.MarketDataDeepLevelData;
            lock (data.CodeDics)
            {
                TickDeepLevelEntity e = data.GeTickDeepLevelEntity(code);
                return e == null ? null : e.Tick;
            }
        }

        /// <summary>
        /// Replays one tick and waits until it reached the DataCenter.
        /// </summary>
        static double Step(string code)
        {
            // The tick is read before stepping so that the wait below can tell when a new one has
            // arrived; if the code had no tick yet, before is null and any tick counts.
            TickDeepLevel before = Tick(code);
            Market.Step();
            // Fails the test if nothing different arrives within five seconds.
            Assert.True(WaitFor(() => Tick(code) != before));
            return Tick(code).last;
        }

        static double[] FilePrices(string code)
        {
            // The tick files are looked up in Data/Ticks beside the test assembly, with CodeBase
            // turned into a local path.
            string dir = Path.GetDirectoryName(new Uri(typeof(NativeBllTests).Assembly.CodeBase).LocalPath);
            // Comment lines starting with '#' are skipped, and the second comma-separated column
            // is parsed with the invariant culture as the price.
            return File.ReadAllLines(Path.Combine(dir, "Data", "Ticks", code + ".csv")).Where(l => !l.StartsWith("#"))
                .Select(l => double.Parse(l.Split(',')[1], System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }

        static TradeAccountID Login(string loginId, string password)
        {
            // Each login first runs the whole platform Connect.
            Connect();
            DM.TradeCenterClr.Login(new InterLoginId(loginId), password);
            // loginId has the form channel:user, and the account id takes the part after the
            // colon; "SIM01:880006" gives TradeAccountID(InterLoginId("SIM01:880006"), "880006").
            // An id without a colon throws here.
            TradeAccountID acc = new TradeAccountID(new InterLoginId(loginId), loginId.Split(':')[1]);
            // The trade login gives no direct result, so the test waits until the account's
            // capital has been pushed.
            Assert.True(WaitFor(() => Capital(acc) != null));
            return acc;
        }

        static Capital Capital(TradeAccountID acc)
        {
            // Null when no capital entity exists for the account; the logout test waits for
            // exactly that.
            CapitalEntity e = DM.DataCenter.CapitalData.GetCapitalEntity(acc);
            return e == null ? null : e.Capital;
        }

        static List<Order> Orders(TradeAccountID acc)
        {
            // Filters a snapshot to the given account, matched with Equals.
            return Snap(DM.DataCenter.OrderData.OrderEntityList).Select(e => e.Order).Where(o => o.tradeAcc.Equals(acc)).ToList();
        }

        static PositionSizeRecord Position(TradeAccountID acc, string code)
        {
            // The first record of the account for that code, or null; tests read null as the
            // position being closed.
            return Snap(DM.DataCenter.PsData.PositionList).Select(e => e.PositionSizeInfo).FirstOrDefault(p => p.tradeAcc.Equals(acc) && p.codeId.code == code);
        }

        static PlaceOrder Po(TradeAccountID acc, CodeID code, Direct direct, PositionType psType, OrderPriceType type, double price, int lots)
        {
            // A fresh Guid clientOrderFlag lets a test find its own order among all orders of the
            // account; every order is speculative and tagged with the source "test".
            return new PlaceOrder()
            {
                tradeAcc = acc,
                quantity = lots,
                clientOrderFlag = Guid.NewGuid().ToString(),
                detail = new PlaceOrderData() { codeId = code, direct = direct, psType = psType, aimType = AimType.Speculate, orderPriceType = type, price = price, orderSource = "test" }
            };
        }

        [Fact]
        public void PlatformLoginBringsContractsAndTicksToTheDataCenter()
        {
            Connect();

            // Six contracts are expected; the IF2509 price tick of 0.2 is compared to six decimal
            // places, and rb2510 has five depth levels.
            Assert.Equal(6, Snap(DM.DataCenter.ContractPropertyData.ContractPropertyList).Count);
            Assert.Equal(0.2, DM.DataCenter.ContractPropertyData.GetContractPropertyEntity("IF2509").PriceTick, 6);
            Assert.Equal(5, Tick("rb2510").bidAsks.Length);
            Assert.NotEqual(0, Step("rb2510"));
        }

        [Fact]
        public void WrongPasswordsAreRefused()
        {
            // The platform login with a wrong password is tried first, so it meets a fresh session
            // before Connect.
            Assert.NotEqual(0, DM.TradeService.MTPLogin("trader", "wrong").errCode);
            Connect();
            DM.TradeCenterClr.Login(new InterLoginId("SIM01:880007"), "wrong");

            // Said can also match this text if an earlier test caused it, because the message list
            // is never cleared.
            Assert.True(Said("用户登录失败:密码错误"));
            Assert.False(DM.DataCenter.TradeUserData.TradeUserEntityList.Single(u => u.TradeUser.accountIndex.id == "SIM01:880007").TradeUser.IsLogin);
            // A change of the trade password with the wrong old password must be refused as well.
            Assert.False(DM.TradeCenterClr.ChangePassword(new InterLoginId("SIM01:880007"), "wrong", "x").Succcess);
        }

        [Fact]
        public void TradeLoginPushesTheAccountAndItsCapitalAndLogoutClearsThem()
        {
            TradeAccountID acc = Login("SIM01:880006", "111111");

            Assert.True(DM.DataCenter.TradeUserData.TradeUserEntityList.Single(u => u.TradeUser.accountIndex.id == "SIM01:880006").TradeUser.IsLogin);
            Assert.True(WaitFor(() => Snap(DM.DataCenter.TradeAccountData.TradeAccountList).Any(e => e.TradeAccount.Equals(acc))));
            // The account's balance on the first push is 1000000.
            Assert.Equal(1000000, Capital(acc).balance);

            // After the logout, the capital entity must leave the store, so Capital returns null.
            DM.TradeCenterClr.Logout(acc.userId);
            Assert.True(WaitFor(() => Capital(acc) == null));
        }

        [Fact]
        public void BrokerOnlyLoginLogsTheAccountInAndBringsContractsAndTicks()
        {
            // A new session, as after the program's exit: nothing subscribed, the quote side down.
            DM.UnSubscriberAll();
            DM.TradeService.MTPExit();
            bool contracts = false;
            EventHandler<ContractPropertyArgs> added = (s, e) => contracts = true;
            // Unsubscribing first means the later SubscribeAll has to push the contracts again;
            // the flag records that push.
            DM.DataCenter.ContractPropertyData.ContractPropertyDataChanged += added;
            List<TradeChannel> channels;
            DM.TradeService.GetTradeChannelList(out channels);
            TradeChannel channel = channels.Single(c => c.id == "SIM01");

            // The broker-only login with a wrong password gives a nonzero errCode, and the right
            // one gives 0.
            Assert.NotEqual(0, DM.TradeService.NoneRegistryLogin(new TradeUser() { logInUser = "880002" }, channel, "bad").errCode);
            Assert.Equal(0, DM.TradeService.NoneRegistryLogin(new TradeUser() { logInUser = "880002" }, channel, "111111").errCode);
            Assert.True(WaitFor(() => Capital(new TradeAccountID(new InterLoginId("SIM01:880002"), "880002")) != null));

            // LoginViewModel subscribes after the broker-only login.
            DM.SubscribeAll();
            Assert.True(WaitFor(() => contracts));
            // The handler is detached because the store is shared with later tests.
            DM.DataCenter.ContractPropertyData.ContractPropertyDataChanged -= added;
            Assert.NotEqual(0, Step("rb2510"));
        }

        [Fact]
        public void SavedCommentComesBackWithTheNextAccountPush()
        {
            TradeAccountID acc = new TradeAccountID(new InterLoginId("SIM01:880001"), "880001");
            // The comment is stored before the login, so it can only reach Comment through the
            // account push that follows.
            DM.TradeAccountConfig.SetTradeAccountComment(acc, "套保账户");
            Login("SIM01:880001", "111111");

            Assert.True(WaitFor(() => Snap(DM.DataCenter.TradeAccountData.TradeAccountList).Any(e => e.TradeAccount.Equals(acc) && e.Comment == "套保账户")));
        }

        [Fact]
        public void TradeLoginUsersAreAddedRemovedAndCommented()
        {
            Connect();
            LoginAccountIn added = new LoginAccountIn() { tradeChannelId = "SIM02", loginUserId = "660001" };

            Assert.True(DM.TradeService.AddTradeLoginUser(added).Succcess);
            // Adding the same login user a second time is refused.
            Assert.False(DM.TradeService.AddTradeLoginUser(added).Succcess);
            Assert.Contains(DM.DataCenter.TradeUserData.TradeUserEntityList, u => u.TradeUser.accountIndex.id == "SIM02:660001");
            Assert.True(DM.TradeService.RemoveTradeLoginUser(new InterLoginId("SIM02:660001")).Succcess);
            Assert.DoesNotContain(DM.DataCenter.TradeUserData.TradeUserEntityList, u => u.TradeUser.accountIndex.id == "SIM02:660001");

            TradeAccountID acc = new TradeAccountID(new InterLoginId("SIM01:880003"), "880003");
            DM.TradeAccountConfig.SetTradeAccountComment(acc, "主账户");
            DM.TradeAccountConfig.SetUserDefineMultiple(acc, 3);
            string file = Path.GetTempFileName();
            Assert.True(DM.TradeAccountConfig.ExportToFile(file).Succcess);
            // Changing the multiple after the export lets the import show that it restores the
            // exported value, 3.
            DM.TradeAccountConfig.SetUserDefineMultiple(acc, 1);
            Assert.True(DM.TradeAccountConfig.ImportFromFile(file).Succcess);
            Assert.Equal(3, DM.TradeAccountConfig.GetUserDefineMultiple(acc));
            Assert.Equal("主账户", DM.TradeAccountConfig.GetTradeAccountComment(acc));
            // The temporary file is removed at the end of the test.
            File.Delete(file);
        }

        [Fact]
        public void PasswordsAreChangedAfterTheOldOneIsChecked()
        {
            Connect();
            // The platform password changes only with the right old password.
            Assert.False(DM.TradeService.ChangePassword("wrong", "new1").Succcess);
            Assert.True(DM.TradeService.ChangePassword("trader123", "new1").Succcess);
            Assert.Equal(0, DM.TradeService.MTPLogin("trader", "new1").errCode);
            // The old platform password is put back, because Connect in every later test logs in
            // with it.
            Assert.True(DM.TradeService.ChangePassword("new1", "trader123").Succcess);

            TradeAccountID acc = Login("SIM01:880006", "111111");
            Assert.True(DM.TradeCenterClr.ChangePassword(acc.userId, "111111", "654321").Succcess);
            Assert.True(Said("密码修改成功"));
            // The trade password is changed back as well, since other tests log 880006 in with the
            // old one.
            Assert.True(DM.TradeCenterClr.ChangePassword(acc.userId, "654321", "111111").Succcess);
        }

        [Fact]
        public void LimitOrderFillsWhenTheLastPriceCrossesIt()
        {
            TradeAccountID acc = Login("SIM01:880004", "111111");
            // low is the lowest price in the rb2510 tick file.
            double low = FilePrices("rb2510").Min();
            // Stepping until the last price is above low makes the buy limit at low rest unfilled
            // at first, instead of filling on the spot.
            while (Tick("rb2510").last <= low)
            {
                Step("rb2510");
            }
            Capital before = Capital(acc);

            DM.TradeCenterClr.ReqPlaceOrder(Po(acc, new CodeID("rb2510", ExchangePlace.SHFE), Direct.Buy, PositionType.Open, OrderPriceType.LimitPrice, low, 2));
            Assert.True(WaitFor(() => Orders(acc).Any(o => o.codeId.code == "rb2510" && o.status == OrderStatus.Unfilled)));
            // At most 45 ticks are replayed, and the loop stops early once the order is filled;
            // the assertions below then check the fill.
            for (int i = 0; i < 45 && !Orders(acc).Any(o => o.codeId.code == "rb2510" && o.status == OrderStatus.Filled); i++)
            {
                Step("rb2510");
            }

            Assert.True(WaitFor(() => Orders(acc).Any(o => o.codeId.code == "rb2510" && o.status == OrderStatus.Filled && o.fillPrice == low)));
            Assert.True(WaitFor(() => Snap(DM.DataCenter.TradeData.TradeEntityList).Any(t => t.Trade.tradeAcc.Equals(acc) && t.Trade.tradePrice == low)));
            Assert.True(WaitFor(() => Position(acc, "rb2510") != null && Position(acc, "rb2510").Long.total == 2));
            // The margin must rise by low × 2 × 10 × 0.1 (with low 3000 that is 6000), and the fee
            // must rise by exactly 6 for the two lots.
            Assert.True(WaitFor(() => Math.Abs(Capital(acc).margin - before.margin - low * 2 * 10 * 0.1) < 1e-6 && Capital(acc).fee == before.fee + 6));
        }

        [Fact]
        public void OrderNeedingMoreMoneyThanAvailableIsRejected()
        {
            TradeAccountID acc = Login("SIM01:880008", "111111");

            DM.TradeCenterClr.ReqPlaceOrder(Po(acc, new CodeID("IF2509", ExchangePlace.CFFEX), Direct.Buy, PositionType.Open, OrderPriceType.AnyPrice, 0, 1));

            // This account must not be able to afford one IF2509 lot at any price.
            Assert.True(Said("合约[IF2509] 数量:[1] 可用资金不足"));
            // A rejected order must leave no order in the store, so this account must have none
            // from earlier tests either.
            Assert.Empty(Orders(acc));
        }

        [Fact]
        public void WorkingOrderIsCancelledAndFilledOneIsNot()
        {
            TradeAccountID acc = Login("SIM01:880005", "111111");
            CodeID m = new CodeID("m2509", ExchangePlace.DCE);
            // A buy limit at the lower limit price keeps the order working, so it can still be
            // cancelled.
            DM.TradeCenterClr.ReqPlaceOrder(Po(acc, m, Direct.Buy, PositionType.Open, OrderPriceType.LimitPrice, Tick("m2509").lowerLimit, 1));
            Assert.True(WaitFor(() => Orders(acc).Any(o => o.status == OrderStatus.Unfilled)));
            Order working = Orders(acc).Single(o => o.status == OrderStatus.Unfilled);

            Assert.True(DM.TradeCenterClr.ReqCancelOrder(new CancelOrder() { tradeAcc = acc, codeId = m, localOrderNo = working.localOrderNo }).Succcess);
            Assert.True(WaitFor(() => Orders(acc).Any(o => o.localOrderNo == working.localOrderNo && o.status == OrderStatus.Cancelled)));

            DM.TradeCenterClr.ReqPlaceOrder(Po(acc, m, Direct.Buy, PositionType.Open, OrderPriceType.AnyPrice, 0, 1));
            Assert.True(WaitFor(() => Orders(acc).Any(o => o.status == OrderStatus.Filled)));
            Order filled = Orders(acc).First(o => o.status == OrderStatus.Filled);
            // Cancelling a filled order must fail and give the cannot-cancel text.
            Assert.False(DM.TradeCenterClr.ReqCancelOrder(new CancelOrder() { tradeAcc = acc, codeId = m, localOrderNo = filled.localOrderNo }).Succcess);
            Assert.True(Said("不能撤单"));
        }

        [Fact]
        public void BankTransfersMoveMoneyBothWays()
        {
            TradeAccountID acc = Login("SIM01:880003", "111111");
            DM.TradeCenterClr.ReqAllBankAccount(acc);
            // Bank accounts arrive only after the request, so the test waits for one that belongs
            // to this account.
            Assert.True(WaitFor(() => Snap(DM.DataCenter.BankInfoData.BankInfoEntityList).Any(b => b.BankInfo.AccountID == "880003")));
            AccountregisterFieldClr bank = Snap(DM.DataCenter.BankInfoData.BankInfoEntityList).First(b => b.BankInfo.AccountID == "880003").BankInfo;
            double balance = Capital(acc).balance;

            DM.TradeCenterClr.ReqFromBankToFutureByFuture(acc, new TransferFieldClr() { BankAccount = bank.BankAccount, BankPassWord = "135791", Password = "111111", TradeAmount = 10000 });
            // Deposits and withdrawals change the balance by their amounts: +10000, then −4000, so
            // the balance ends 6000 above the start.
            Assert.True(WaitFor(() => Capital(acc).balance == balance + 10000));
            DM.TradeCenterClr.ReqFromFutureToBankByFuture(acc, new TransferFieldClr() { BankAccount = bank.BankAccount, BankPassWord = "135791", Password = "111111", TradeAmount = 4000 });
            Assert.True(WaitFor(() => Capital(acc).balance == balance + 6000));
            // An amount of 1e9 is more than the bank holds, so it must be refused with the
            // bank-balance text.
            DM.TradeCenterClr.ReqFromBankToFutureByFuture(acc, new TransferFieldClr() { BankAccount = bank.BankAccount, BankPassWord = "135791", Password = "111111", TradeAmount = 1e9 });
            Assert.True(Said("银行余额不足"));
        }

        [Fact]
        public void BankTransferWithAWrongBankOrFundPasswordIsRefused()
        {
            TradeAccountID acc = Login("SIM02:660002", "222222");
            DM.TradeCenterClr.ReqAllBankAccount(acc);
            Assert.True(WaitFor(() => Snap(DM.DataCenter.BankInfoData.BankInfoEntityList).Any(b => b.BankInfo.AccountID == "660002")));
            string bank = Snap(DM.DataCenter.BankInfoData.BankInfoEntityList).First(b => b.BankInfo.AccountID == "660002").BankInfo.BankAccount;
            double deposit = Capital(acc).deposite;

            // A wrong bank password and then a wrong fund password are each refused with their own
            // text; only the third request, with both right, moves money.
            DM.TradeCenterClr.ReqFromBankToFutureByFuture(acc, new TransferFieldClr() { BankAccount = bank, BankPassWord = "000000", Password = "222222", TradeAmount = 3000 });
            Assert.True(Said("银行密码错误"));
            DM.TradeCenterClr.ReqFromBankToFutureByFuture(acc, new TransferFieldClr() { BankAccount = bank, BankPassWord = "556677", Password = "111111", TradeAmount = 3000 });
            Assert.True(Said("资金密码错误"));
            DM.TradeCenterClr.ReqFromBankToFutureByFuture(acc, new TransferFieldClr() { BankAccount = bank, BankPassWord = "556677", Password = "222222", TradeAmount = 700 });
            // Here the deposit field is checked, not the balance, and it must rise by exactly 700.
            Assert.True(WaitFor(() => Capital(acc).deposite == deposit + 700));
        }

        [Fact]
        public void ConditionOrderSendsItsOrderWhenTheTriggerIsCrossed()
        {
            TradeAccountID acc = Login("SIM02:660002", "222222");
            // high is the highest price in the cu2509 tick file; stepping until the last price is
            // below it leaves the price room to cross high later.
            double high = FilePrices("cu2509").Max();
            while (Tick("cu2509").last >= high)
            {
                Step("cu2509");
            }
            PlaceOrder po = Po(acc, new CodeID("cu2509", ExchangePlace.SHFE), Direct.Buy, PositionType.Open, OrderPriceType.AnyPrice, 0, 1);

            // The condition order gets the file's highest price and the current last price.
            DM.ChuringTool.PlaceConditionOrder(new List<PlaceOrder>() { po }, high, Tick("cu2509").last, new MonitorParam());
            Assert.True(WaitFor(() => Snap(DM.DataCenter.ConditionOrderData.ConditionOrderList).Any(c => c.CdOrder.placeOrder.clientOrderFlag == po.clientOrderFlag)));
            // Up to 45 ticks are replayed until an order with the test's flag shows up.
            for (int i = 0; i < 45 && !Orders(acc).Any(o => o.clientOrderFlag == po.clientOrderFlag); i++)
            {
                Step("cu2509");
            }

            Assert.True(WaitFor(() => Orders(acc).Any(o => o.clientOrderFlag == po.clientOrderFlag && o.status == OrderStatus.Filled)));
            // The condition order must end Completed after its order has filled.
            Assert.True(WaitFor(() => Snap(DM.DataCenter.ConditionOrderData.ConditionOrderList).Any(c => c.CdOrder.placeOrder.clientOrderFlag == po.clientOrderFlag && c.CdOrder.status == ConditionOrderStatus.Completed)));
        }

        [Fact]
        public void StopMonitorCoversThePositionAtItsStop()
        {
            TradeAccountID acc = Login("SIM02:660003", "222222");
            // Stops three price offsets away on both sides and at any price, so replayed ticks
            // soon reach one of them.
            MonitorParam stops = new MonitorParam() { enalbe = true, stopLose = true, stopLosePriceOffset = 3, stopProfit = true, stopProfitPriceOffset = 3, anyPrice = true };

            DM.ChuringTool.PlaceOrder(new List<PlaceOrder>() { Po(acc, new CodeID("sc2510", ExchangePlace.INE), Direct.Buy, PositionType.Open, OrderPriceType.AnyPrice, 0, 1) }, stops);
            Assert.True(WaitFor(() => Snap(DM.DataCenter.MonitorItemData.MonitorItemList).Any(m => m.MonitorItem.order.tradeAcc.Equals(acc))));
            Assert.True(WaitFor(() => Position(acc, "sc2510") != null));
            // The loop stops as soon as the stop has covered the position, or after 45 ticks.
            for (int i = 0; i < 45 && Position(acc, "sc2510") != null; i++)
            {
                Step("sc2510");
            }

            Assert.True(WaitFor(() => Position(acc, "sc2510") == null));
            Assert.True(WaitFor(() => Snap(DM.DataCenter.MonitorItemData.MonitorItemList).Any(m => m.MonitorItem.order.tradeAcc.Equals(acc) && m.MonitorItem.finished)));
        }

        [Fact]
        public void StopMonitorEndsWhenOtherOrdersCloseItsPosition()
        {
            TradeAccountID acc = Login("SIM02:660001", "222222");
            CodeID rb = new CodeID("rb2510", ExchangePlace.SHFE);
            // A stop 500 away keeps the monitor from covering the position by itself during this
            // test.
            MonitorParam farStop = new MonitorParam() { enalbe = true, stopLose = true, stopLosePriceOffset = 500, anyPrice = true };

            DM.ChuringTool.PlaceOrder(new List<PlaceOrder>() { Po(acc, rb, Direct.Sell, PositionType.Open, OrderPriceType.AnyPrice, 0, 2) }, farStop);
            Assert.True(WaitFor(() => Snap(DM.DataCenter.MonitorItemData.MonitorItemList).Any(m => m.MonitorItem.order.tradeAcc.Equals(acc))));
            // A separate buy cover of one lot takes part of the two short lots away from the
            // monitor.
            DM.TradeCenterClr.ReqPlaceOrder(Po(acc, rb, Direct.Buy, PositionType.Cover, OrderPriceType.AnyPrice, 0, 1));
            Assert.True(WaitFor(() => Position(acc, "rb2510") != null && Position(acc, "rb2510").Short.total == 1));
            // One tick lets the monitor check the position again after the outside cover.
            Step("rb2510");

            // The monitor must end with the insufficient-position text in operating and must leave
            // the remaining short lot alone.
            Assert.True(WaitFor(() => Snap(DM.DataCenter.MonitorItemData.MonitorItemList).Any(m => m.MonitorItem.order.tradeAcc.Equals(acc) && m.MonitorItem.finished && m.MonitorItem.operating.Contains("持仓不足"))));
            Assert.Equal(1, Position(acc, "rb2510").Short.total);
        }

        [Fact]
        public void UnfilledOrdersAreSentAgainOrCancelledOnceTheirDelayHasPassed()
        {
            TradeAccountID acc = Login("SIM01:880001", "111111");
            CodeID code = new CodeID("IF2509", ExchangePlace.CFFEX);
            // Placed at the lower limit price, so the order stays unfilled until the supplement
            // logic acts.
            PlaceOrder far = Po(acc, code, Direct.Buy, PositionType.Open, OrderPriceType.LimitPrice, Tick("IF2509").lowerLimit, 2);
            MonitorParam supplement = new MonitorParam() { enalbe = true, suplementOrder = true, supplementDelay = 1, suplementPriceOffset = 2 };

            DM.ChuringTool.PlaceOrder(new List<PlaceOrder>() { far }, supplement);
            Assert.True(WaitFor(() => Orders(acc).Any(o => o.clientOrderFlag == far.clientOrderFlag && o.status == OrderStatus.Unfilled)));
            // Sleeping 1100 ms passes the delay of 1, and the tick after it makes the back end
            // check again.
            Thread.Sleep(1100);
            Step("IF2509");
            // The ask is read straight after that tick; no further tick is replayed before the new
            // order is checked.
            double ask = Tick("IF2509").bidAsks[0].ask;
            Assert.True(WaitFor(() => Orders(acc).Any(o => o.clientOrderFlag == far.clientOrderFlag && o.status == OrderStatus.Cancelled)));
            // The replacement keeps the volume of 2 and is priced at the ask plus 2 × 0.2
            // (IF2509's price tick); an ask of 3800.0 gives 3800.4.
            Assert.True(WaitFor(() => Orders(acc).Any(o => o.orderVolume == 2 && Math.Abs(o.price - ask - 2 * 0.2) < 1e-6)));

            // The account's entrust assistant cancels any of its working orders.
            PlaceOrder other = Po(acc, code, Direct.Buy, PositionType.Open, OrderPriceType.LimitPrice, Tick("IF2509").lowerLimit, 1);
            DM.TradeAccountConfig.SetUserTradeParamsSetting(acc, new TradeSettingParam() { entrustAssistant = new EntrustAssistant() { enable = true, unfilledCancel = true, cancelDelay = 1 } });
            try
            {
                DM.TradeCenterClr.ReqPlaceOrder(other);
                Assert.True(WaitFor(() => Orders(acc).Any(o => o.clientOrderFlag == other.clientOrderFlag && o.status == OrderStatus.Unfilled)));
                Thread.Sleep(1100);
                Step("IF2509");
                Assert.True(WaitFor(() => Orders(acc).Any(o => o.clientOrderFlag == other.clientOrderFlag && o.status == OrderStatus.Cancelled)));
            }
            finally
            {
                // The setting is cleared even when an assertion fails, so later tests on 880001
                // aren't cancelled by the entrust assistant.
                DM.TradeAccountConfig.SetUserTradeParamsSetting(acc, null);
            }
        }

        [Fact]
        public void StrategyOpensOnItsTriggerAndCoversOnItsCoverCondition()
        {
            TradeAccountID acc = Login("SIM02:660002", "222222");
            PlaceOrder po = Po(acc, new CodeID("SR509", ExchangePlace.ZCE), Direct.Buy, PositionType.Open, OrderPriceType.AnyPrice, 0, 1);
            ConditionData now = new ConditionData() { condType = ConditionType.ConditionTime, greate = true, paramList = new List<ConditionParamValue>() { new ConditionParamValue() { type = ConditionParamType.DeviationValue, value = "0" } } };
            Func<ConditionType, ConditionData> twoTicks = t => new ConditionData() { condType = t, paramList = new List<ConditionParamValue>() { new ConditionParamValue() { type = ConditionParamType.DeviationValue, value = "2" } } };
            ConditionData risk = new ConditionData() { condType = ConditionType.CheckRiskByPrice, paramList = new List<ConditionParamValue>() };

            // A batch whose only condition is CheckRiskByPrice with no parameters must be refused.
            Assert.False(DM.ModelTradingClr.PlaceTriggerOrderWithCoverStrategyBatch(new List<PlaceOrder>() { po }, new List<ConditionData>() { risk }, null, null, null).Succcess);
            // The first condition list opens the position, and the fourth list holds the cover
            // conditions: a rise or a fall of two.
            Assert.True(DM.ModelTradingClr.PlaceTriggerOrderWithCoverStrategyBatch(new List<PlaceOrder>() { po }, new List<ConditionData>() { now }, null,
                new List<ConditionData>() { twoTicks(ConditionType.PointRising), twoTicks(ConditionType.PointFalling) }, null).Succcess);
            // Once the strategy has opened, its status becomes Tracking.
            Assert.True(WaitFor(() => Snap(DM.DataCenter.ModelTradeData.ModelTradingDataEntityList).Any(s => s.ModelTradingData.code == "SR509" && s.ModelTradingData.status == ModelTradingStatus.kModelTradingTracking)));
            Assert.True(WaitFor(() => Position(acc, "SR509") != null));
            // Ticks are replayed until the cover conditions close the position, at most 45.
            for (int i = 0; i < 45 && Position(acc, "SR509") != null; i++)
            {
                Step("SR509");
            }

            // After the cover, the strategy is Stopped and the position is gone.
            Assert.True(WaitFor(() => Snap(DM.DataCenter.ModelTradeData.ModelTradingDataEntityList).Any(s => s.ModelTradingData.code == "SR509" && s.ModelTradingData.status == ModelTradingStatus.Stopped)));
            Assert.True(WaitFor(() => Position(acc, "SR509") == null));
        }

        [Fact]
        public void StrategyMacdAndKdConditionsAreComparedAsGreateSays()
        {
            TradeAccountID acc = Login("SIM01:880002", "111111");
            // Twelve m2509 ticks are replayed before the strategies are placed.
            for (int i = 0; i < 12; i++)
            {
                Step("m2509");
            }
            // Each strategy gets one condition with a deviation of 0 and one indicator parameter,
            // and greate decides which way it is compared.
            Func<ConditionType, ConditionParamType, string, bool, List<ConditionData>> when = (t, p, v, greate) => new List<ConditionData>() { new ConditionData() { condType = t, greate = greate,
                paramList = new List<ConditionParamValue>() { new ConditionParamValue() { type = ConditionParamType.DeviationValue, value = "0" }, new ConditionParamValue() { type = p, value = v } } } };
            // All strategies of this account for one code, read from a fresh snapshot.
            Func<string, List<ModelTradingData>> of = code => Snap(DM.DataCenter.ModelTradeData.ModelTradingDataEntityList).Select(e => e.ModelTradingData).Where(s => s.tradeAccId.Equals(acc) && s.code == code).ToList();

            // Each pair asks for a value at least and at most the same line.
            foreach (bool greate in new[] { true, false })
            {
                Assert.True(DM.ModelTradingClr.PlaceTriggerOrderWithCoverStrategyBatch(new List<PlaceOrder>() { Po(acc, new CodeID("m2509", ExchangePlace.DCE), Direct.Buy, PositionType.Open, OrderPriceType.AnyPrice, 0, 1) },
                    when(ConditionType.PrevKLineMacdBarValue, ConditionParamType.CurrMacdBarValueNum, "0", greate), null, null, null).Succcess);
                Assert.True(DM.ModelTradingClr.PlaceTriggerOrderWithCoverStrategyBatch(new List<PlaceOrder>() { Po(acc, new CodeID("rb2510", ExchangePlace.SHFE), Direct.Buy, PositionType.Open, OrderPriceType.AnyPrice, 0, 1) },
                    when(ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.UpKdIndicatorsJ, "50", greate), null, null, null).Succcess);
            }

            // The one of each pair that holds opens at once and is done; the other waits.
            Assert.True(WaitFor(() => new[] { "m2509", "rb2510" }.All(c => of(c).Count(s => s.status == ModelTradingStatus.Stopped) == 1
                && of(c).Count(s => s.status == ModelTradingStatus.kModelTradingOpening) == 1)));
            // The strategies still opening are cancelled so that they don't fire on 880002 in
            // later tests.
            of("m2509").Concat(of("rb2510")).Where(s => s.status == ModelTradingStatus.kModelTradingOpening).ToList().ForEach(s => DM.ModelTradingClr.CancelByStrategyId(s.strategyId));
        }

        [Fact]
        public void OrdersAreSizedByRuleAndComputedFromPositions()
        {
            TradeAccountID acc = Login("SIM01:880004", "111111");
            CodeID sc = new CodeID("sc2510", ExchangePlace.INE);
            PlaceOrderData template = new PlaceOrderData() { codeId = sc, direct = Direct.Sell, psType = PositionType.Open, orderPriceType = OrderPriceType.LimitPrice, price = 500 };
            List<TradeAccountID> accs = new List<TradeAccountID>() { acc };

            // With the limit price of 500, a fixed amount of 160000 sizes the order to 2 lots and
            // a market value of 1600000 sizes it to 3.
            Assert.Equal(2, DM.MultiPlaceOrder.MultiOrderCal(accs, template, new PlaceOrderRule() { type = PlaceOrderRuleType.FixedAmount, value = 160000 }).Single().quantity);
            Assert.Equal(3, DM.MultiPlaceOrder.MultiOrderCal(accs, template, new PlaceOrderRule() { type = PlaceOrderRuleType.MarketValue, value = 1600000 }).Single().quantity);

            DM.TradeCenterClr.ReqPlaceOrder(Po(acc, sc, Direct.Buy, PositionType.Open, OrderPriceType.AnyPrice, 0, 2));
            Assert.True(WaitFor(() => Position(acc, "sc2510") != null && Position(acc, "sc2510").Long.total == 2));
            // With 2 lots held long, a sell of 3 lots is split into a cover of the 2 held lots
            // followed by an open of 1.
            List<PlaceOrder> split = DM.MultiPlaceOrder.CalcAutoOpenCover(DM.MultiPlaceOrder.MultiOrderCal(accs, template, new PlaceOrderRule() { type = PlaceOrderRuleType.FixedOriginal, value = 3 }));
            Assert.Equal(new[] { PositionType.Cover, PositionType.Open }, split.Select(p => p.detail.psType).ToArray());
            Assert.Equal(new[] { 2, 1 }, split.Select(p => p.quantity).ToArray());

            List<AdjustParam> held = new List<AdjustParam>() { new AdjustParam() { tradeAccId = acc, codeId = sc, direct = Direct.Buy, postionSize = 2 } };
            PlaceOrder cover = DM.AdjustPositionClr.ComputeOrderForCover(held).Single();
            Assert.Equal(Direct.Sell, cover.detail.direct);
            Assert.Equal(2, cover.quantity);
            // Reversing the long position takes two orders, and a ratio of −0.5 of 2 lots gives 1
            // lot.
            Assert.Equal(2, DM.AdjustPositionClr.ComputeOrderForReverse(held).Count);
            Assert.Equal(1, DM.AdjustPositionClr.PositionsToOrdersByRatio(held, -0.5f).Single().quantity);

            // Sending the computed cover leaves 880004 flat for later tests.
            DM.TradeCenterClr.ReqPlaceOrder(cover);
            Assert.True(WaitFor(() => Position(acc, "sc2510") == null));
        }

        [Fact]
        public void ChartSubscriptionsReceiveBarsTimeSalesAndDeals()
        {
            Connect();
            Recorder recorder = new Recorder();
            CodeID code = new CodeID("m2509", ExchangePlace.DCE);
            // The recorder is subscribed three times; the casts choose the time-sale and deal-list
            // overloads.
            DM.MarketDataCenter.Subscribe(code, TimeType.M1, 100, recorder);
            DM.MarketDataCenter.Subscribe(code, (ICallbackTimeSale)recorder);
            DM.MarketDataCenter.Subscribe(code, (ICallbackDealList)recorder);
            for (int i = 0; i < 8; i++)
            {
                Step("m2509");
            }
            // Only the bar subscription is dropped; the counts are checked after it.
            DM.MarketDataCenter.UnSubscriber(code, TimeType.M1, recorder);

            // At least one deal is expected per replayed tick, so 8 or more after 8 steps.
            Assert.True(WaitFor(() => recorder.Deals >= 8 && recorder.Sales > 0));
            List<KLine> bars = recorder.Bars();
            // Every bar must start on a whole minute and have open and close within its low and
            // high.
            Assert.All(bars, b => Assert.True(b.time.Second == 0 && b.low <= b.open && b.open <= b.high && b.low <= b.close && b.close <= b.high));
            // The eight ticks must span at least two minutes, so at least two bar times must
            // differ.
            Assert.True(bars.Select(b => b.time).Distinct().Count() >= 2);
        }

        [Fact]
        public void QuoteServerIsSwitchedAndQuotesAreSavedAndLoaded()
        {
            Login("SIM01:880006", "111111");
            List<DirectLinkQuoteServer> servers = new List<DirectLinkQuoteServer>();
            // Asks for the quote servers of broker 9999 with user 880006.
            DM.MarketDataCenter.GetAllQuoteServer(new List<string[]>() { new[] { "9999", "880006" } }, servers);
            DirectLinkQuoteServer direct = servers.Single(s => s.BrokerID == "9999");

            direct.Password = "bad";
            // Switching to the direct server needs the right password; afterwards the test goes
            // back to the server whose BrokerID is empty.
            Assert.False(DM.MarketDataCenter.SetCurrentQuoteServer(direct).Succcess);
            direct.Password = "111111";
            Assert.True(DM.MarketDataCenter.SetCurrentQuoteServer(direct).Succcess);
            Assert.True(DM.MarketDataCenter.SetCurrentQuoteServer(servers.First(s => s.BrokerID == "")).Succcess);
            Assert.True(Said("行情连接成功"));

            string file = Path.GetTempFileName();
            Assert.True(DM.MarketDataCenter.SaveQuoteFile(file));
            // The saved file must hold at least one IF2509 line before it is loaded back.
            Assert.True(File.ReadAllLines(file).Count(l => l.StartsWith("IF2509,")) > 0);
            Assert.True(DM.MarketDataCenter.LoadQuoteFile(file));
            File.Delete(file);
        }

        [Fact]
        public void NoteIsStoredAndVersionCheckAlwaysGivesUpdateInfo()
        {
            Assert.True(DM.TradeService.MTPSetSoftNote("trader", "建议", "10000", "13800000000").Succcess);
            // A note with empty fields is refused.
            Assert.False(DM.TradeService.MTPSetSoftNote("trader", "", "", "").Succcess);

            UpdateInfo info;
            CServiceFactory.CreateService().CheckVersion("127.0.0.1", "99.0.0.0", out info);
            // The factory gives the same service object that DataManager uses.
            Assert.Same(DM.TradeService, CServiceFactory.CreateService());
            Assert.NotNull(info);
            Assert.False(info.Force);
        }

        /// <summary>
        /// Collects what the chart subscriptions push: bars are merged as the chart merges them,
        /// while time sales and deals are only counted.
        /// </summary>
        class Recorder : ICallbackKLine, ICallbackTimeSale, ICallbackDealList
        {
            readonly List<KLine> bars = new List<KLine>();
            public int Sales;
            public int Deals;

            public List<KLine> Bars()
            {
                // Returns a copy, taken under the same lock that OnKLines writes under.
                lock (bars)
                {
                    return bars.ToList();
                }
            }

            public void OnKLines(List<KLine> kLines)
            {
                lock (bars)
                {
                    // A bar with the time of the last one updates it, as the chart does.
                    foreach (KLine k in kLines)
                    {
                        // Only the newest bar is compared; with bars at 09:01 and 09:02, an
                        // incoming 09:02 replaces the last one and 09:03 is appended, while an
                        // older time such as 09:01 would be appended again.
                        if (bars.Count > 0 && bars[bars.Count - 1].time == k.time)
                        {
                            bars[bars.Count - 1] = k;
                        }
                        else
                        {
                            bars.Add(k);
                        }
                    }
                }
            }

            public void OnTimeSales(List<TimeSale> datas)
            {
                // Counts the items of each push, not the number of pushes.
                Sales += datas.Count;
            }

            public void OnDealLists(List<DealList> datas)
            {
                Deals += datas.Count;
            }
        }
    }
}
