/*
 * Per-account settings keyed by TradeAccountID: named user-define volume types, a multiple, trade
 * parameters and a comment. Types are added and deleted per account; within a type,
 * SetUserDefineVolume and DelUserDefineVolume address an integer value by CodeID. Only the file
 * import and export and SetTradeAccountComment return a CallResult; the other setters report
 * nothing back.
 */
namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface ITradeAccountConfigClr
    {
        void AddUserDefineVolumeType(TradeAccountID tradeAcc, string typeName);
        void DelUserDefineVolume(TradeAccountID tradeAcc, string typeName, CodeID codeId);
        void DelUserDefineVolumeType(TradeAccountID tradeAcc, string typeName);
        CallResult ExportToFile(string fileName);
        string GetTradeAccountComment(TradeAccountID tradeAccId);
        double GetUserDefineMultiple(TradeAccountID tradeAcc);
        List<string> GetUserDefineTypeList(TradeAccountID tradeAcc);
        List<UserDefineVolume> GetUserDefineVolume(TradeAccountID tradeAcc, string typeName);
        TradeSettingParam GetUserTradeParamsSetting(TradeAccountID tradeAcc);
        CallResult ImportFromFile(string fileName);
        void SetUserDefineMultiple(TradeAccountID tradeAcc, double multiple);
        void SetUserDefineVolume(TradeAccountID tradeAcc, string typeName, CodeID codeId, int value);
        void SetUserTradeParamsSetting(TradeAccountID tradeAcc, TradeSettingParam tradeParams);
        CallResult SetTradeAccountComment(TradeAccountID tradeAccId, string comment);
    }
}
