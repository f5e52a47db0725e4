/*
 * Service entry point. InitSystem and the login, registration and note methods return a
 * CallResult. The Get methods hand out sub-interfaces such as ITradeCenterClr, IMarketDataCenter
 * and ITradeAccountConfigClr. AddTradeLoginUser and RemoveTradeLoginUser manage trade logins.
 */
namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;

    public interface ITradeServiceClr
    {
        CallResult AddTradeLoginUser(LoginAccountIn loginUser);
        /// <summary>
        /// Returns update details through the out UpdateInfo alongside the CallResult.
        /// </summary>
        CallResult CheckVersion(string ip, string verion, out UpdateInfo updateInfo);
        CallResult ChangePassword(string oldPassword, string newPassword);
        IAdjustPositionClr GetAdjustPosition();
        IChuringToolClr GetChuringTool();
        IMarketDataCenter GetMarketDataCenter();
        IModelTradingClr GetModelTrading();
        IMultiPlaceOrderClr GetMultiPlaceOrder();
        ITradeAccountConfigClr GetTradeAccountConfig();
        /// <summary>
        /// Fills an out list of TradeChannel, the type NoneRegistryLogin takes with a TradeUser and
        /// password.
        /// </summary>
        CallResult GetTradeChannelList(out List<TradeChannel> tradeChannelList);
        ITradeCenterClr GetTradeCenter();
        CallResult InitSystem();
        CallResult MarketQuotationLogin(string userId, string password);
        CallResult MTPExit();
        CallResult MTPLogin(string userId, string password);
        CallResult MTPRegistry(UserRegData userReg);
        CallResult MTPSetLoginUserNote(string interId, string note);
        CallResult MTPSetSoftNote(string userId, string advises, string qqnum, string phone);
        CallResult NoneRegistryLogin(TradeUser tradeAcc, TradeChannel tradeChannel, string password);
        CallResult RemoveTradeLoginUser(InterLoginId interLoginUserId);
    }
}
