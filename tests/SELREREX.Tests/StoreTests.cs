/*
 * Exercises the order, capital and account stores by driving their add, delete and clear calls and
 * then checking both the lists they keep and the events they raise. Each test builds its records
 * through Account and NewOrder, so records differ only in the fields a test sets. Event handlers
 * are attached before the steps whose events they count. The last test fills every store of one
 * DataCenter for two logins and expects clearing one login to leave the other login's records
 * untouched.
 */
using System.Collections.Generic;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using Xunit;

namespace SELREREX.Tests
{
    /// <summary>
    /// The rules of 004's stores that the order, trade, position and account lists rest on.
    /// </summary>
    public class StoreTests
    {
        /// <summary>
        /// Builds an account key from a login id and a trade account string; the tests rebuild keys
        /// with this rather than reusing instances, so the stores must compare keys by value.
        /// </summary>
        static TradeAccountID Account(string login, string trade)
        {
            return new TradeAccountID(new InterLoginId(login), trade);
        }

        static Order NewOrder(TradeAccountID acc, string localNo, OrderStatus status)
        {
            // The client flag is "f" followed by the local number, so local number "1" yields
            // "f1", the flag of the place order set up in the first test.
            return new Order() { tradeAcc = acc, codeId = new CodeID("cu1801", ExchangePlace.SHFE), localOrderNo = localNo, status = status, orderVolume = 2, clientOrderFlag = "f" + localNo };
        }

        [Fact]
        public void OrderIsAddedReplacedAndRemovedWithAnEventEachTime()
        {
            OrderData data = new OrderData();
            List<OrderDataArgs> events = new List<OrderDataArgs>();
            data.OrderDataChanged += (s, e) => events.Add(e);
            TradeAccountID acc = Account("1", "A1");

            // A placed order flagged "f1" is registered first; the first added order, which
            // carries that flag, is expected to be tagged, while its replacement is not.
            data.SetPlaceOrderList(new List<PlaceOrder>() { new PlaceOrder() { clientOrderFlag = "f1" } });
            data.AddOrder(NewOrder(acc, "1", OrderStatus.Unfilled));
            // Same account and local number as the previous order, so it is expected to update
            // that entry (a second AddOrUpdate event) rather than add another.
            data.AddOrder(NewOrder(acc, "1", OrderStatus.Filled));
            // A fresh instance is deleted, so removal has to find the stored order by its key
            // rather than by reference; the list is then expected empty.
            data.DeleteOrder(NewOrder(acc, "1", OrderStatus.Filled));

            Assert.Equal(3, events.Count);
            Assert.Equal(DataCollectionChangedAction.AddOrUpdate, events[0].Action);
            Assert.True(events[0].ChangedOEList[0].IsTag);
            Assert.False(events[1].ChangedOEList[0].IsTag);
            Assert.Equal(OrderStatus.Filled, events[1].ChangedOEList[0].Order.status);
            Assert.Equal(DataCollectionChangedAction.Remove, events[2].Action);
            Assert.Empty(data.OrderEntityList);
        }

        [Fact]
        public void CapitalIsReplacedInPlaceKeyedByItsAccount()
        {
            CapitalData data = new CapitalData();
            data.AddCapital(new Capital() { tradeAcccount = Account("1", "A1"), balance = 100 });
            data.AddCapital(new Capital() { tradeAcccount = Account("1", "A2"), balance = 200 });
            // A second capital for A1 is expected to overwrite the first at index 0, keeping the
            // count at 2 and the original position.
            data.AddCapital(new Capital() { tradeAcccount = Account("1", "A1"), balance = 50 });

            Assert.Equal(2, data.CapitalList.Count);
            Assert.Equal(50, data.CapitalList[0].Capital.balance);
            Assert.Equal(50, data.GetCapitalEntity(Account("1", "A1")).Capital.balance);
        }

        [Fact]
        public void ClearUserDataByIndexClearsOneLoginAndKeepsAnother()
        {
            DataCenter center = new DataCenter();
            TradeAccountID mine = Account("1", "A1"), other = Account("2", "B1");
            // Both accounts get identical code, local order number and trade number, so only the
            // login tells their records apart.
            foreach (TradeAccountID acc in new[] { mine, other })
            {
                center.TradeAccountData.AddTradeAccount(acc);
                center.CapitalData.AddCapital(new Capital() { tradeAcccount = acc });
                center.PsData.AddPositionSize(new PositionSizeRecord() { tradeAcc = acc, codeId = new CodeID("cu1801", ExchangePlace.SHFE) });
                center.OrderData.AddOrder(NewOrder(acc, "1", OrderStatus.Unfilled));
                center.TradeData.AddTade(new Trade() { tradeAcc = acc, codeId = new CodeID("cu1801", ExchangePlace.SHFE), tradeNo = "t1" });
            }
            List<TradeAccountArgs> removed = new List<TradeAccountArgs>();
            // Subscribed after setup so that only events raised by the clear are counted: exactly
            // one Remove is expected.
            center.TradeAccountData.TradeAccountDataChanged += (s, e) => removed.Add(e);

            center.ClearUserDataByIndex(new InterLoginId("1"));

            Assert.Equal(other, Assert.Single(center.TradeAccountData.TradeAccountList).TradeAccount);
            Assert.Equal(other, Assert.Single(center.CapitalData.CapitalList).Capital.tradeAcccount);
            Assert.Equal(other, Assert.Single(center.PsData.PositionList).PositionSizeInfo.tradeAcc);
            Assert.Equal(other, Assert.Single(center.OrderData.OrderEntityList).Order.tradeAcc);
            Assert.Equal(other, Assert.Single(center.TradeData.TradeEntityList).Trade.tradeAcc);
            Assert.Equal(DataCollectionChangedAction.Remove, Assert.Single(removed).Action);
        }
    }
}
