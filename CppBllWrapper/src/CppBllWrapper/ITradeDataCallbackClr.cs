/*
 * Receives trade events. Add and Del methods report orders, trades, position records, trade
 * accounts and capital, and batch forms exist for adding orders and trades. OnRsp methods answer
 * ITradeCenterClr requests, for example OnRspInsertOrder for ReqPlaceOrder and OnRspCancelOrder
 * for ReqCancelOrder. Connection and login events are keyed by InterLoginId.
 */
namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ITradeDataCallbackClr
    {
        void OnAddAccount(Capital accInfo);
        void OnAddOrder(CppBllWrapper.FutureBiz.Order order);
        /// <summary>
        /// There is no batch delete, so orders and trades are removed one at a time through
        /// OnDelOrder and OnDelTrade.
        /// </summary>
        void OnAddOrderBatch(List<CppBllWrapper.FutureBiz.Order> orderList);
        void OnAddPositionsize(CppBllWrapper.FutureBiz.PositionSizeRecord ps);
        void OnAddTrade(CppBllWrapper.FutureBiz.Trade trade);
        void OnAddTradeAccount(TradeAccountID tradeAccount);
        void OnAddTradeBatch(List<CppBllWrapper.FutureBiz.Trade> tradeList);
        void OnChangePassword(InterLoginId uniTradeAccId, RspResult rspResult);
        void OnConnected(InterLoginId uniTradeAccId);
        /// <summary>
        /// OnDelAccount is overloaded: this one identifies the account by InterLoginId, the next by
        /// a Capital record like the one OnAddAccount delivers.
        /// </summary>
        void OnDelAccount(InterLoginId tradeAccId);
        void OnDelAccount(Capital capital);
        void OnDelOrder(CppBllWrapper.FutureBiz.Order order);
        void OnDelPositionsize(CppBllWrapper.FutureBiz.PositionSizeRecord ps);
        void OnDelTrade(CppBllWrapper.FutureBiz.Trade trade);
        void OnDelTradeAccount(TradeAccountID tradeAccout);
        void OnDisconnected(InterLoginId uniTradeAccId, string reason);
        void OnRspBankCard(CppBllWrapper.FutureBiz.BankCardClr error);
        void OnRspCancelOrder(CppBllWrapper.FutureBiz.CancelOrderRsp cancelOrder, RspResult rspRsult);
        void OnRspError(RspResult error);
        /// <summary>
        /// Transfer responses carry only an RspResult, with no transfer record attached.
        /// </summary>
        void OnRspFromBankToFutureByFuture(RspResult error);
        void OnRspFromFutureToBankByFuture(RspResult error);
        void OnRspInsertOrder(CppBllWrapper.FutureBiz.PlaceOrder placeOrder, RspResult rspResult);
        void OnRspQryAccountregister(CppBllWrapper.FutureBiz.AccountregisterFieldClr rsp);
        void OnRspQryCode(CodeID code);
        void OnUserLogin(InterLoginId tradeAccountIndex, RspResult rspRsult);
        void OnUserLogout(InterLoginId tradeAccId);
    }
}
