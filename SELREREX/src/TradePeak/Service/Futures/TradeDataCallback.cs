/*
 * Implements the native trade callback interface by passing each event into the shared DataCenter.
 * Account, capital, position, order and trade additions and removals go to the matching store.
 * Login results, order and cancel rejections, generic errors and bank-transfer responses are shown
 * through ClientMessage. A successful login also notifies the trade-user store and plays a sound.
 * The disconnect message and logout cleanup run on a started Task, so those callbacks return
 * before the work finishes. Mythod feeds sample records through the same handlers the native side
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using SELREREX.Utility.Sound;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Service.Futures
{
    public class TradeDataCallback : ITradeDataCallbackClr
    {
        /// <summary>
        /// Shared store that every data handler writes into; it is set only by the constructor, and
        /// a null value makes those handlers throw NullReferenceException.
        /// </summary>
        private DataCenter dataCenter;

        [Conditional("DEBUG")]
        private void Test()
        {
            Thread thTest = new Thread(Mythod);
            thTest.Start();
        }
        /// <summary>
        /// Generates sample positions, orders, trades, trade accounts and capital records on the
        /// calling thread, so each store and its listeners see a steady feed; the pauses add up to
        /// 2000+2000+2000+500+2000 = 8500 ms per pass.
        /// </summary>
        public void Mythod()
        {
            string[] codeArray = new string[] { "IF1210", "IF1510" };
            // Runs while PositionList.Count is at most 100, so the loop ends only if the position
            // store grows that list.
            while (dataCenter.PsData.PositionList.Count <= 100)
            {
                //1
                PositionSizeRecord ps = new PositionSizeRecord();
                // Alternates contracts by list size: count 0 gives IF1210, count 1 gives IF1510,
                // count 2 gives IF1210 again.
                ps.codeId = dataCenter.PsData.PositionList.Count % 2 == 0 ? new CodeID(codeArray[0], ExchangePlace.CFFEX) : new CodeID(codeArray[1], ExchangePlace.CFFEX);
                // Random.Next excludes its upper bound, so long totals fall in 0..2 and short
                // totals on the next line in 0..1.
                ps.Long = new PositionSizeValue() { avgPrice = 1.2, total = new Random().Next(0, 3) };
                ps.Short = new PositionSizeValue() { avgPrice = 2.2, total = new Random().Next(0, 2) };
                // The millisecond of the current time, 0 to 999 as text, serves as the account id,
                // so different records often carry different ids.
                ps.tradeAcc = new TradeAccountID() { tradeId = DateTime.Now.Millisecond.ToString() };
                OnAddPositionsize(ps);
                Thread.Sleep(2000);
                //2
                Order order = new Order();
                order.codeId = new CodeID("sj1509", ExchangePlace.SHFE);
                order.orderNo = "293";
                order.insertTime = DateTime.Now;
                order.tradeAcc = new TradeAccountID() { tradeId = DateTime.Now.Millisecond.ToString() };
                OnAddOrder(order);
                Thread.Sleep(2000);
                //3
                Trade trade = new Trade();
                trade.aimType = AimType.HEDGE;
                trade.codeId = new CodeID("sj1508", ExchangePlace.SHFE);
                trade.tradeAcc = new TradeAccountID() { tradeId = DateTime.Now.Millisecond.ToString() };
                OnAddTrade(trade);
                Thread.Sleep(2000);
                //4
                TradeAccountID tradeAcc = new TradeAccountID()
                {
                    userId = new InterLoginId() { id = new Random().Next(0, 3).ToString() },
                    tradeId = new Random().Next(100, 110).ToString()
                };
                // The same tradeAcc is attached to the capital record below, so the account and
                // its capital arrive as a pair.
                OnAddTradeAccount(tradeAcc);
                Thread.Sleep(500);
                //5
                OnAddAccount(
                    new Capital()
                {
                    tradeAcccount = tradeAcc,
                    availbaleTrade = new Random().NextDouble() * 32324,
                    balance = new Random().NextDouble() * 10000,
                    margin = new Random().NextDouble() * 3421.20
                });
                Thread.Sleep(2000);
            }
        }

        public TradeDataCallback(DataCenter dataCenter)
        {
            this.dataCenter = dataCenter;
        }

        #region Capital 事件
        public void OnAddAccount(Capital capital)
        {
            this.dataCenter.CapitalData.AddCapital(capital);
        }

        public void OnDelAccount(Capital capital)
        {
            this.dataCenter.CapitalData.DelCapital(capital);
        }
        /// <summary>
        /// An errCode of 0 is treated as success; any other code shows the failure text taken from
        /// errMsg.
        /// </summary>
        public void OnChangePassword(InterLoginId uniTradeAccId, RspResult rspResult)
        {
            if (rspResult.errCode == 0)
            {
                ClientMessage.ShowMessage("密码修改成功！");
            }
            else
            {
                ClientMessage.ShowMessage(string.Format("密码修改失败: {0}",rspResult.errMsg));
            }
        }
        public void OnConnected(InterLoginId uniTradeAccId)
        {
        }

        /// <summary>
        /// 删除账户(与前置连接断开后，会删除该账户)
        /// </summary>
        /// <param name="tradeAccId"></param>
        public void OnDelAccount(InterLoginId tradeAccId)
        {
        }
        /// <summary>
        /// ShowMessage runs in a started Task on the current task scheduler, so this callback
        /// returns without waiting for the message.
        /// </summary>
        public void OnDisconnected(InterLoginId uniTradeAccId, string reason)
        {
            Task task = new Task(() =>
            {
                ClientMessage.ShowMessage(string.Format("前置机连接断开:{0}",reason));
            });
            task.Start();
        }
        /// <summary>
        /// On errCode 0 the trade-user store raises its change event for this login id and the
        /// login sound plays; otherwise only the failure text is shown.
        /// </summary>
        public void OnUserLogin(InterLoginId tradeAccountIndex, RspResult rspRsult)
        {
            if (rspRsult.errCode == 0)
            {
                this.dataCenter.TradeUserData.ChangeTradeUserStatus(tradeAccountIndex, true);
                SoundHelper.PlaySound(SoundIDs.LoginIn);
            }
            else
            {
                ClientMessage.ShowMessage(string.Format("用户登录失败:{0}", rspRsult.errMsg));
            }
        }

        public void OnAddTradeAccount(TradeAccountID tradeAccount)
        {
            this.dataCenter.TradeAccountData.AddTradeAccount(tradeAccount);
        }

        public void OnDelTradeAccount(TradeAccountID tradeAccout)
        {
            this.dataCenter.TradeAccountData.DeleteTradeAccount(tradeAccout);
        }
        #endregion

        #region 交易用户事件

        /// <summary>
        /// Clearing this login's data runs in a started Task, so the callback returns at once and
        /// the clearing may still be running when later callbacks arrive.
        /// </summary>
        public void OnUserLogout(InterLoginId tradeAccId)
        {
            Task task = new Task(() =>
            {
                this.dataCenter.ClearUserDataByIndex(tradeAccId);
            });
            task.Start();
        }
        public void OnAddPositionsize(PositionSizeRecord ps)
        {
            this.dataCenter.PsData.AddPositionSize(ps);
        }

        public void OnDelPositionsize(PositionSizeRecord ps)
        {
            this.dataCenter.PsData.DelPositionSize(ps);
        }
        /// <summary>
        /// Only rejections are reported, showing the contract code, order quantity, error text and
        /// error code; an errCode of 0 is silent.
        /// </summary>
        public void OnRspInsertOrder(PlaceOrder placeOrder, RspResult rspResult)
        {
            if (rspResult.errCode != 0)
            {
                ClientMessage.ShowMessage(string.Format("合约[{0}] 数量:[{1}] {2}({3})",
                    placeOrder.detail.codeId.code, placeOrder.quantity, rspResult.errMsg, rspResult.errCode));
            }
        }
        /// <summary>
        /// Only failures are reported, naming the system order id together with the error text and
        /// code.
        /// </summary>
        public void OnRspCancelOrder(CancelOrderRsp cancelOrder, RspResult rspRsult)
        {
            if (rspRsult.errCode != 0)
            {
                ClientMessage.ShowMessage(string.Format("委托单[{0}] {1}({2})", cancelOrder.sysOrderId, rspRsult.errMsg, rspRsult.errCode));
            }
        }
        #endregion
        #region 委托单交易事件
        public void OnAddOrder(Order order)
        {
            this.dataCenter.OrderData.AddOrder(order);
        }
        /// <summary>
        /// The batch handlers pass the whole list to the store in one call instead of going through
        /// the single-item handlers.
        /// </summary>
        public void OnAddOrderBatch(List<Order> orderList)
        {
            this.dataCenter.OrderData.AddOrderBatch(orderList);
        }
        public void OnDelOrder(Order order)
        {
            this.dataCenter.OrderData.DeleteOrder(order);
        }
        public void OnAddTrade(Trade trade)
        {
            this.dataCenter.TradeData.AddTade(trade);
        }
        public void OnAddTradeBatch(List<Trade> tradeList)
        {
            this.dataCenter.TradeData.AddTadeBatch(tradeList);
        }
        public void OnDelTrade(Trade trade)
        {
            this.dataCenter.TradeData.DeleteTrade(trade);
        }
        /// <summary>
        /// Generic errors are shown as text followed by the code in brackets; for example, message
        /// "x" with code 5 becomes "x(5)".
        /// </summary>
        public void OnRspError(RspResult error)
        {
            ClientMessage.ShowMessage(error.errMsg + "(" + error.errCode + ")");
        }

        public void OnRspQryCode(CodeID codeList)
        {
        }
        #endregion
        #region 资金注入/流出
        /// <summary>
        /// The bank-card record is stored in BankInfoData as received.
        /// </summary>
        public void OnRspBankCard(BankCardClr error)
        {
            this.dataCenter.BankInfoData.AddBankCard(error);
        }

        public void OnRspQryAccountregister(AccountregisterFieldClr rsp)
        {
            this.dataCenter.BankInfoData.AddBankInfoEntity(rsp);
        }

        /// <summary>
        /// Both transfer directions only display the response text and code; no store is updated.
        /// </summary>
        public void OnRspFromFutureToBankByFuture(RspResult error)
        {
            ClientMessage.ShowMessage(error.errMsg + "(" + error.errCode + ")");
        }
        public void OnRspFromBankToFutureByFuture(RspResult error)
        {
            ClientMessage.ShowMessage(error.errMsg + "(" + error.errCode + ")");
        }
        #endregion
    }
}
