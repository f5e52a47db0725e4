/*
 * Market data access point. Queries return a CallResult and hand data back through out or
 * caller-supplied lists, while pushed data reaches callback interfaces registered with the
 * Subscribe overloads. Each Subscribe overload has an UnSubscriber counterpart taking the same key
 * and callback. Contract-property and server-status subscriptions are keyed by the callback alone;
 * the rest are keyed by code, code list, or code plus TimeType.
 */
namespace CppBllWrapper.FutureBiz
{
    using CppBllWrapper;
    using CppBllWrapper.FutureBiz;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public interface IMarketDataCenter
    {
        CallResult GetAllContractPropertys(out List<ContractProperty> props);
        /// <summary>
        /// _Servers has no out modifier, so results can only come back by being added to the list
        /// the caller passes in.
        /// </summary>
        CallResult GetAllQuoteServer(List<string[]> tradeAccs, List<DirectLinkQuoteServer> _Servers);
        /// <summary>
        /// U1 marshals the bool return as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadQuoteFile(string filePath);
        /// <summary>
        /// Bars are bounded both by the begin and end times and by maxCount.
        /// </summary>
        CallResult GetKlineByRange(CodeID codeId, TimeType timeType, DateTime beginTime, DateTime endTime, int maxCount, out List<KLine> _klines);
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveQuoteFile(string filePath);
        CallResult SetCurrentQuoteServer(DirectLinkQuoteServer _Server);
        CallResult Subscribe(ICallbackConractPropertys pCallback);
        CallResult Subscribe(CodeID codeID, ICallbackMarketData pCallback);
        CallResult Subscribe(List<CodeID> codeIDs, ICallbackMarketData pCallback);
        /// <summary>
        /// Two K-line subscriptions exist: this one seeds by bar count, the one with beginTime
        /// seeds from a start time.
        /// </summary>
        CallResult Subscribe(CodeID codeID, TimeType timeType, int maxCount, ICallbackKLine pCallback);
        CallResult Subscribe(CodeID codeID, ICallbackTimeSale pCallback);
        CallResult Subscribe(CodeID codeID, ICallbackDealList pCallback);
        CallResult Subscribe(IMarketDataServerStatusNotify pCallback);
        CallResult Subscribe(CodeID codeID, TimeType timeType, DateTime beginTime, ICallbackKLine pCallback);
        CallResult UnSubscriber(ICallbackConractPropertys pCallback);
        CallResult UnSubscriber(List<CodeID> codeIDs, ICallbackMarketData pCallback);
        CallResult UnSubscriber(CodeID codeID, ICallbackMarketData pCallback);
        CallResult UnSubscriber(IMarketDataServerStatusNotify pCallback);
        CallResult UnSubscriber(CodeID codeID, ICallbackTimeSale pCallback);
        CallResult UnSubscriber(CodeID codeID, ICallbackDealList pCallback);
        /// <summary>
        /// Drops maxCount and beginTime, so either K-line subscription is removed by code, TimeType
        /// and callback.
        /// </summary>
        CallResult UnSubscriber(CodeID codeID, TimeType timeType, ICallbackKLine pCallback);
    }
}
