/*
 * Groups the client's per-area data stores (accounts, capital, positions, orders, trades,
 * contracts, quotes, K-lines, condition orders, monitor items, users, simulated trading) behind
 * one object. Each store is created on first read of its property and then reused, so callers and
 * the callbacks that DataManager hands this object to share the same instances.
 * ClearUserDataByIndex walks the stores that keep data per login and removes one login's records
 * from each, leaving shared market data such as contracts, deep quotes and K-lines untouched.
 */
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service.Common;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 数据中心
    /// </summary>
    public class DataCenter
    {
        /// <summary>
        /// 交易账户
        /// </summary>
        private TradeAccountData tradeAccountData;
        /// <summary>
        /// Every property below follows this pattern: the backing field stays null until first
        /// read, then one instance is created and returned on every later read; none of the checks
        /// take a lock.
        /// </summary>
        public TradeAccountData TradeAccountData
        {
            get
            {
                if (tradeAccountData == null)
                {
                    tradeAccountData = new TradeAccountData();
                }
                return tradeAccountData;
            }
        }

        /// <summary>
        /// 资金账户
        /// </summary>
        private CapitalData capitalData; 
        public CapitalData CapitalData
        {
            get
            {
                if (capitalData == null)
                {
                    capitalData = new CapitalData();
                }
                return capitalData;
            }
        }

        /// <summary>
        /// 持仓
        /// </summary>
        private PositionSizeData psData;
        public PositionSizeData PsData
        {
            get
            {
                if (psData == null)
                {
                    psData = new PositionSizeData();
                }
                return psData;
            }
        }

        /// <summary>
        /// 委托
        /// </summary>
        private OrderData orderData;
        public OrderData OrderData
        {
            get
            {
                if (orderData == null)
                {
                    orderData = new OrderData();
                }
                return orderData;
            }
        }

        /// <summary>
        /// 买卖成交数据
        /// </summary>
        private TradeData tradeData;
        public TradeData TradeData
        {
            get
            {
                if (tradeData == null)
                {
                    tradeData = new TradeData();
                }
                return tradeData;
            }
        }


        /// <summary>
        /// 合约属性数据
        /// </summary>
        private ContractPropertyData contractPropertyData;
        /// <summary>
        /// DataManager.GetAllContractProperty pushes each fetched contract batch into this store,
        /// and ContractPropertyData keeps its category index static across instances.
        /// </summary>
        public ContractPropertyData ContractPropertyData
        {
            get
            {
                if (contractPropertyData == null)
                {
                    contractPropertyData = new ContractPropertyData();
                }
                return contractPropertyData;
            }
        }

        /// <summary>
        /// 银行账户信息数据
        /// </summary>
        private BankInfoData bankInfoData;
        public BankInfoData BankInfoData
        {
            get
            {
                if (bankInfoData == null)
                {
                    bankInfoData = new BankInfoData();
                }
                return bankInfoData;
            }
        }

        /// <summary>
        /// 深度行情数据
        /// </summary>
        private MarketDataDeepLevelData marketDataDeepLevelData;
        /// <summary>
        /// Also filled from each contract batch fetched in DataManager.GetAllContractProperty,
        /// right after the contract store.
        /// </summary>
        public MarketDataDeepLevelData MarketDataDeepLevelData
        {
            get
            {
                if (marketDataDeepLevelData == null)
                {
                    marketDataDeepLevelData = new MarketDataDeepLevelData();
                }
                return marketDataDeepLevelData;
            } 
        }

        private KLineData _KLineData;
        /// <summary>
        /// Store that keeps only the latest bar per code ID and raises an event on each new bar.
        /// </summary>
        public KLineData KLineData
        {
            get
            {
                if (_KLineData == null)
                {
                    _KLineData = new KLineData();
                }
                return _KLineData; 
            }
        } 

        private ConditionOrderData conditionOrderData;
        /// <summary>
        /// 条件单
        /// </summary>
        public ConditionOrderData ConditionOrderData
        {
            get
            {
                if (conditionOrderData == null)
                {
                    conditionOrderData = new ConditionOrderData();
                }
                return conditionOrderData;
            }
        }
        private MonitorItemData monitorItemData;
        /// <summary>
        /// App自动止损数据
        /// </summary>
        public MonitorItemData MonitorItemData
        {
            get
            {
                if (monitorItemData == null)
                {
                    monitorItemData = new MonitorItemData();
                }
                return monitorItemData;
            }
        }

        private TradeUserData tradeUserData;
        /// <summary>
        /// 交易用户数据
        /// </summary>
        public TradeUserData TradeUserData
        {
            get
            {
                if (tradeUserData == null)
                {
                    tradeUserData = new TradeUserData();
                }
                return tradeUserData;
            }
        }

        private ModelTradeData modelTradeData;
        public ModelTradeData ModelTradeData
        {
            get
            {
                if (modelTradeData == null)
                {
                    modelTradeData = new ModelTradeData();
                }
                return modelTradeData;
            }
        }

        /// <summary>
        /// 获取交易用户信息
        /// </summary>
        /// <param name="accountIndex"></param>
        /// <returns></returns>
        public static TradeUserEntity GetTradeUser(CppBllWrapper.InterLoginId accountIndex)
        {
            // Inside this static method the name resolves to the TradeUserData type, so the lookup
            // goes through its static GetTradeUser and does not touch any DataCenter instance or
            // its tradeUserData field.
            return TradeUserData.GetTradeUser(accountIndex);
        }

        /// <summary>
        /// Removes every record tied to one login from the per-user stores; reading each property
        /// here creates any store that did not exist yet, so the call works even before data has
        /// arrived.
        /// </summary>
        public void ClearUserDataByIndex(CppBllWrapper.InterLoginId accountIndex)
        {
            // Stores are cleared one after another with no shared lock, so listeners of each store
            // may see their removals at different moments.
            this.CapitalData.DelCapitalByUser(accountIndex);
            this.TradeAccountData.DeleteTradeAccountByUserId(accountIndex);   
            this.PsData.DeletePositionSizeByUserId(accountIndex);  
            this.OrderData.DeleteOrderByUserId(accountIndex);   
            this.TradeData.DeleteTradeByUserId(accountIndex);
            this.ConditionOrderData.DeleteConditionOrderByUserId(accountIndex);
            this.MonitorItemData.DeleteMonitorItemByUserId(accountIndex);
            this.ModelTradeData.DeleteModelTradingDataEntityByUserId(accountIndex);
            // The bank store's removal method is called by the name it has, with the same login
            // index as the others.
            this.BankInfoData.DeleteMonitorItemByUserId(accountIndex);   
        }
    }
     
}
