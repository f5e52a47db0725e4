/*
 * Single entry point between the client and the trading service layer: it creates the service,
 * wires trade, contract, tool and simulated trading callbacks into one DataCenter, and manages
 * market data subscriptions. The singleton constructor builds the DataCenter first, then obtains
 * the trade center, market data center, tool and simulated trading objects and registers callbacks
 * that all write into that DataCenter. After login SubscribeAll registers server status and
 * contract notifications; GetAllContractProperty fills the contract and deep quote stores, and
 * SubscribeMarketData keeps a growing set of subscribed codes that it unsubscribes and
 * resubscribes as a whole on every call. UnSubscriberAll or UnSubscriber undo the registrations.
 */
using System;
using System.Collections.Generic;
using System.Linq; 
using SELREREX.TradePeak.Service.Common;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Entity; 
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
 

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 订阅所有行情
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// 交易数据回调函数
        /// </summary>
        private ITradeDataCallbackClr tradeDataCallback;
        /// <summary>
        /// 行情数据回调函数
        /// </summary>
        private ICallbackMarketData marketDataCallback;
        /// <summary>
        /// 行情服务
        /// </summary>
        private IMarketDataServerStatusNotify marketDataServerStatusNotifyCallback;
        /// <summary>
        /// 合约回调函数
        /// </summary>
        private ICallbackConractPropertys conractPropertyCallback;
        /// <summary>
        /// 便利交易回调
        /// </summary>
        private IChuringToolCallbackClr churingToolCallback;
        /// <summary>
        ///模拟回调
        /// </summary>
        private IModelTradingCallbackClr modelTradingCallback;

        /// <summary>
        /// Guards the one-time construction of the singleton in Instance.
        /// </summary>
        static readonly object lockHelper = new object();
        /// <summary>
        /// Marked volatile so the unlocked first check in Instance sees a fully assigned reference
        /// once another thread has set it.
        /// </summary>
        private static volatile DataManager _instance = null;
        private ITradeServiceClr tradeService;
        private ITradeCenterClr tradeCenterClr;
        private IMarketDataCenter marketDataCenter;
        private ITradeAccountConfigClr tradeAccountConfig;
        private IChuringToolClr churingTool;
        private IAdjustPositionClr adjustPositionClr;
        private IMultiPlaceOrderClr multiPlaceOrder;
        private IModelTradingClr modelTradingClr;
        private DataCenter dataCenter;
        /// <summary>
        /// 已订阅行情的合约 <code,CodeID>
        /// </summary>
        private Dictionary<string, CodeID> codeIds = new Dictionary<string, CodeID>();


        #region 构造
        /// <summary>
        /// Order matters: the callbacks are built from this.DataCenter before the service objects
        /// are fetched, and reading TradeService here creates the underlying service, so every
        /// object below comes from that one service.
        /// </summary>
        private DataManager()
        {
            tradeDataCallback = new TradeDataCallback(this.DataCenter);
            // This field and marketDataCenter, churingTool and modelTradingClr are only set here;
            // their properties below have no lazy fallback.
            tradeCenterClr = this.TradeService.GetTradeCenter();
            tradeCenterClr.SetTradeDataCallback(tradeDataCallback);
            marketDataServerStatusNotifyCallback = new MarketDataServerStatusNotifyCallback();
            conractPropertyCallback = new ContractPropertyCallback(this.DataCenter);
            marketDataCenter = TradeService.GetMarketDataCenter();
            churingToolCallback = new ChuringToolCallback(this.DataCenter);
            churingTool = this.TradeService.GetChuringTool();
            churingTool.SetCallback(churingToolCallback);
            modelTradingCallback = new ModelTradingCallback(this.DataCenter);
            modelTradingClr = this.TradeService.GetModelTrading();
            modelTradingClr.SetCallback(modelTradingCallback);            
        }

        public static DataManager Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock on every read after
                // creation, the inner test stops a second thread that waited on the lock from
                // building another instance.
                if (_instance == null)
                {
                    lock (lockHelper)
                    {
                        if (_instance == null)
                            _instance = new DataManager();
                    }
                }

                return _instance;
            }
        }

        #endregion

        #region 业务对象初始化
        /// <summary>
        /// Created by the service factory on first read, which in practice is inside the
        /// constructor.
        /// </summary>
        public ITradeServiceClr TradeService
        {
            get
            {
                if (tradeService == null)
                {
                    tradeService = CppBllWrapper.CServiceFactory.CreateService();
                }
                return tradeService;
            }
        }
        public ITradeCenterClr TradeCenterClr
        {
            get
            {
                return tradeCenterClr;
            }
        }

        public IMarketDataCenter MarketDataCenter
        {
            get
            {
                return marketDataCenter;
            }
        }

        /// <summary>
        /// This, AdjustPositionClr and MultiPlaceOrder are fetched from the service only when first
        /// read, unlike the objects set in the constructor.
        /// </summary>
        public ITradeAccountConfigClr TradeAccountConfig
        {
            get
            {
                if (tradeAccountConfig == null)
                    tradeAccountConfig = TradeService.GetTradeAccountConfig();
                return tradeAccountConfig;
            }
        }

        /// <summary>
        /// 便利交易对象
        /// </summary>
        public IChuringToolClr ChuringTool
        {
            get
            {
                return churingTool;
            }
        }

        /// <summary>
        /// 调仓功能
        /// </summary>
        public IAdjustPositionClr AdjustPositionClr
        {
            get
            {
                if (adjustPositionClr == null)
                {
                    adjustPositionClr = TradeService.GetAdjustPosition();
                }
                return adjustPositionClr;
            }
        }

        /// <summary>
        /// 一键下单功能
        /// </summary>
        public IMultiPlaceOrderClr MultiPlaceOrder
        {
            get
            {
                if (multiPlaceOrder == null)
                {
                    multiPlaceOrder = TradeService.GetMultiPlaceOrder();
                }
                return multiPlaceOrder;
            }
        }

        /// <summary>
        /// 模拟交易
        /// </summary>
        public IModelTradingClr ModelTradingClr
        {
            get
            {
                return modelTradingClr;
            }
        }

        public DataCenter DataCenter
        {
            get
            {
                if (dataCenter == null)
                {
                    dataCenter = new DataCenter();
                }
                return dataCenter;
            }
        }


        /// <summary>
        /// 获取交易通道列表
        /// </summary>
        /// <returns></returns>
        public List<TradeChannelEntity> GetTradeChannelEntityList()
        {
            List<TradeChannelEntity> list = new List<TradeChannelEntity>();
            List<TradeChannel> temp;
            // The service fills temp through an out parameter; a null or empty result leaves the
            // empty list, so callers never get null.
            this.TradeService.GetTradeChannelList(out temp);
            if (temp != null && temp.Count > 0)
                list = temp.Select(item => new TradeChannelEntity(item)).ToList();
            return list;
        }
        #endregion

        /// <summary>
        /// 登录成功后调用该方法，订阅交易行情和行情服务器通知
        /// </summary>
        public void SubscribeAll()
        {
            // Only status and contract notifications are registered here; per-contract quotes are
            // subscribed separately through SubscribeMarketData.
            this.MarketDataCenter.Subscribe(this.marketDataServerStatusNotifyCallback);
            //订阅合约属性通知
            this.MarketDataCenter.Subscribe(conractPropertyCallback);
        }

        /// <summary>
        /// 退出登录前反订阅
        /// </summary>
        public void UnSubscriberAll()
        {
            this.MarketDataCenter.UnSubscriber(marketDataServerStatusNotifyCallback);
            this.MarketDataCenter.UnSubscriber(conractPropertyCallback);
        }


        /// <summary>
        /// 获取所有合约列表
        /// </summary>
        public List<CppBllWrapper.FutureBiz.ContractProperty> GetAllContractProperty()
        {
            List<CppBllWrapper.FutureBiz.ContractProperty> contractPropertys = null;
            CppBllWrapper.CallResult result = this.MarketDataCenter.GetAllContractPropertys(out contractPropertys);
            // The batch is stored when the call reports success or when a list came back at all;
            // only when both fail is the error message shown.
            if (result.Succcess || contractPropertys != null)
            {
                this.DataCenter.ContractPropertyData.AddContractProperty(contractPropertys);
                this.DataCenter.MarketDataDeepLevelData.AddTickDeepLevel(contractPropertys);
            }
            else
            {
                ClientMessage.ShowMessage(result.errMsg);
            }

            // May be null when the fetch failed, which SubscribeMarketData treats as nothing to
            // do.
            return contractPropertys;
        }

        /// <summary>
        /// 订阅合约行情
        /// </summary>
        /// <param name="props"></param>
        public void SubscribeMarketData(List<CppBllWrapper.FutureBiz.ContractProperty> props)
        {
            // Returns before touching the current subscription, so a failed contract fetch leaves
            // existing quotes running.
            if (props == null)
                return;
            //先反订阅
            if (codeIds.Count > 0)
            {
                // The whole existing set is dropped first, then resubscribed below together with
                // the new codes; with an empty set this step is skipped.
                CppBllWrapper.CallResult result = this.MarketDataCenter.UnSubscriber(codeIds.Values.ToList(), marketDataCallback);
                if (!result.Succcess)
                {
                    ClientMessage.ShowMessage(result.errMsg);
                }
            }

            // Worked example: a first call with A and B subscribes A and B; a second call with B
            // and C unsubscribes A and B, adds only C, then subscribes A, B and C.
            foreach (CppBllWrapper.FutureBiz.ContractProperty p in props)
            {
                if (!codeIds.ContainsKey(p.codeId.code))
                {
                    codeIds.Add(p.codeId.code, p.codeId);
                }
            }
            // The quote callback is created once and reused, so each unsubscribe passes the same
            // callback object that was used to subscribe.
            if (marketDataCallback == null)
            {
                marketDataCallback = new MarketDataCallback(this.DataCenter);
            }
            {
                // A failed subscribe only shows the error; the codes stay in codeIds and will be
                // unsubscribed and retried on the next call.
                CppBllWrapper.CallResult result = this.MarketDataCenter.Subscribe(codeIds.Values.ToList(), marketDataCallback);
                if (!result.Succcess)
                {
                    ClientMessage.ShowMessage(result.errMsg);
                }
            }
        }

        /// <summary>
        /// 重新获取全部合约并订阅行情
        /// </summary>
        public void ReSubscribeMarketData()
        {
            // Fetching also refreshes the contract and deep quote stores before the quote
            // subscription is rebuilt.
            List<CppBllWrapper.FutureBiz.ContractProperty> props = GetAllContractProperty();
            SubscribeMarketData(props);
        }

        public void UnSubscriber()
        {
            this.MarketDataCenter.UnSubscriber(conractPropertyCallback);
            this.MarketDataCenter.UnSubscriber(marketDataServerStatusNotifyCallback);
            if (marketDataCallback != null)
            {
                // Quotes are unsubscribed only if a quote callback was ever created; codeIds is
                // not cleared, so a later SubscribeMarketData unsubscribes these codes again and
                // resubscribes them with its new ones.
                this.MarketDataCenter.UnSubscriber(codeIds.Values.ToList(), marketDataCallback);
            }
        }
    }
}
