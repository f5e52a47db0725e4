/*
 * Trade requests: Login, Logout and ChangePassword take an InterLoginId, while queries and bank
 * transfers take a TradeAccountID. Every request returns only a CallResult. Query results and
 * request outcomes therefore reach the caller through the ITradeDataCallbackClr given to
 * SetTradeDataCallback.
 */
namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ITradeCenterClr
    {
        CallResult ChangePassword(InterLoginId userId, string oldPasswd, string newPasswd);
        CallResult GetTradeAccountList(out List<TradeUser> tradeAccList);
        CallResult Login(InterLoginId userId, string password);
        CallResult Logout(InterLoginId userId);
        CallResult ReqCancelOrder(CppBllWrapper.FutureBiz.CancelOrder cancelOrder);
        CallResult ReqCapital(TradeAccountID tradeAccount);
        CallResult ReqAllBankAccount(TradeAccountID tradeAccount);
        CallResult ReqBankAccountName(TradeAccountID tradeAccount, CppBllWrapper.FutureBiz.BankCardClr _bankField);
        CallResult ReqFromBankToFutureByFuture(TradeAccountID tradeAccount, CppBllWrapper.FutureBiz.TransferFieldClr _transfer);
        CallResult ReqFromFutureToBankByFuture(TradeAccountID tradeAccount, CppBllWrapper.FutureBiz.TransferFieldClr _transfer);
        /// <summary>
        /// The list overload submits several orders in one request; the next overload submits one.
        /// </summary>
        CallResult ReqPlaceOrder(List<CppBllWrapper.FutureBiz.PlaceOrder> orders);
        CallResult ReqPlaceOrder(CppBllWrapper.FutureBiz.PlaceOrder order);
        CallResult ReqQuryDeal(TradeAccountID tradeAccount);
        CallResult ReqQuryOrders(TradeAccountID tradeAccount);
        CallResult ReqQuryPositionSize(TradeAccountID tradeAccount);
        /// <summary>
        /// Takes a single callback, unlike the Subscribe methods of IMarketDataCenter.
        /// </summary>
        void SetTradeDataCallback(ITradeDataCallbackClr pCallback);
    }
}
