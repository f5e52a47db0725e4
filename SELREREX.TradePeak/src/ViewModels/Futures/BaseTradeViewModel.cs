/*
 * Drives a futures order-entry panel that keeps two order drafts: an immediate order and a trigger
 * order. Both are priced from live depth ticks for the chosen contract and sent to the trade
 * accounts checked in a local account list. Price-type choices, spin steps and tick events all
 * pass through SetGangedPlaceOrderPrice or SetPoEntityPrice and then through the offset
 * calculators, which fill the buy and sell display prices. Each order command validates, expands a
 * draft over the selected accounts into RspPlaceOrderList, and then either sends at once or opens
 * a confirm window whose Send command posts the checked rows. Trigger, mode and adjustment flows
 * follow the same path and take their conditions from companion setting view models, which must be
 * attached through the setters first. Account and tick events are posted to the UI dispatcher, and
 * Cleanup must run to detach them.
 */
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using static SELREREX.TradePeak.Common.SysGlobals;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using Xceed.Wpf.Toolkit;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// Base for futures trade panels; derived panels can override the virtual hooks for the prompt,
    /// offset and confirm-option steps while reusing the whole calculate, confirm and send path.
    /// </summary>
    public class BaseTradeViewModel : BaseGangedViewModel
    {
        #region 构造函数
        /// <summary>
        /// Window this view model drives; every dialog open, hide and zoom request in this class
        /// goes through it, so it is stored before anything else in the constructor.
        /// </summary>
        private IWindowView view;

        /// <summary>
        /// Supplies cover-assistant conditions for immediate orders and for trigger orders; it is
        /// read only when the matching assistant flag is on, so it has to be set before such an
        /// order is sent.
        /// </summary>
        public CoverAssistantSettingViewModel coverAssistantVM;
        /// <summary>
        /// Supplies trigger conditions for trigger orders when UseTriggerSetting is on, and for
        /// position adjustment when UseAdjustSetting is on.
        /// </summary>
        public CoverTriggerSettingViewModel coverTriggerVM;
        /// <summary>
        /// The mode order flows read its PoModeSetting and condition lists directly, so it must be
        /// assigned before any mode command runs.
        /// </summary>
        public TradeModeSettingViewModel TradeModeSettingVM { get; set; }

        /// <summary>
        /// Loads accounts, the linked contract and the trade settings before subscribing, so the
        /// first tick or account event finds the drafts and the account list already filled.
        /// </summary>
        public BaseTradeViewModel(IWindowView view)
        {
            this.view = view;

            InitLoadData();

            // The data center is reached through a shared singleton and holds these handlers,
            // which keeps this object reachable until Cleanup removes them.
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged += TradeAccountData_TradeAccountDataChanged;
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged += MarketDataDeepLevelData_DataDeepLevelDataChanged;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged -= TradeAccountData_TradeAccountDataChanged;
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged -= MarketDataDeepLevelData_DataDeepLevelDataChanged;
        }

        public void SetCoverAssistantSettingViewModel(CoverAssistantSettingViewModel coverAssistantVM)
        {
            this.coverAssistantVM = coverAssistantVM;
        }

        public void SetCoverTriggerSettingViewModel(CoverTriggerSettingViewModel coverTriggerVM)
        {
            this.coverTriggerVM = coverTriggerVM;
        }

        public void SetTradeModeSettingViewModel(TradeModeSettingViewModel tradeModeSettingVM)
        {
            this.TradeModeSettingVM = tradeModeSettingVM;
        }
        #endregion

        #region 实现组合窗体数据通讯
        /// <summary>
        /// 操作组合窗体时 接收组合窗体消息
        /// </summary>
        /// <param name="gangedMsg"></param>
        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            // An account message replaces the check marks and then rebuilds the selection from
            // them. A contract message is taken only while UnlockContractProperty is true, so a
            // locked panel keeps its own contract.
            if (gangedMsg.GangedType == GangedType.TradeAccount)
            {
                SetTradeAccounts(gangedMsg.TradeAccounts);
                GetTradeAccount();
            }
            else if(gangedMsg.GangedType == GangedType.ContractProperty && UnlockContractProperty)
            {
                // Assigning through the property setter reprices both drafts via SetContractCode.
                CurrentCodeId = gangedMsg.ContractCodeId;
            }
        }

        /// <summary>
        /// 放大窗口
        /// </summary>
        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            this.view.ZoomWindow(false);
        }

        /// <summary>
        /// 设置合约
        /// </summary>
        /// <param name="codeId"></param>
        private void SetContractCode(CodeID codeId)
        {
            // An empty code means no contract is chosen, so both drafts keep their current prices.
            if (string.IsNullOrEmpty(codeId.code))
            {
                return;
            }

            // Stays 0 when no tick is cached for the code, so both drafts start at 0 until the
            // first matching tick arrives.
            double currentPrice = 0;

            // The immediate draft's code is the key the tick handler matches incoming ticks
            // against, so it is set before any lookup.
            poEntity.PO.detail.codeId = codeId;
            CurrentTickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(codeId.code);
            if (CurrentTickEntity != null)
            {
                currentPrice = CurrentTickEntity.Tick.last;
            }

            // SetPoEntityPrice returns a copy carrying the rounded price; storing it through the
            // properties raises the change notifications the bindings need.
            this.PoEntity = SetPoEntityPrice(poEntity, currentPrice);
            TriggerPoEntity = SetPoEntityPrice(triggerPoEntity, currentPrice);

            // Runs after both drafts are repriced, so the offsets build on the new last price
            // rather than on the old one.
            CalcOffsetPrice();
        }
        #endregion

        #region 组合窗体数据
        /// <summary>
        /// 设置下单账户
        /// </summary>
        /// <param name="tradeaccounts"></param>
        private void SetTradeAccounts(IEnumerable<TradeAccountEntity> tradeaccounts)
        {
            // Locks the same collection object that GetTradeAccount, the load step and the account
            // event handler lock, so check marks are not changed while the list is being edited.
            lock (tradeAccList)
            {
                if (tradeaccounts == null)
                {
                    return;
                }
                // Only check marks change here; no account is added or removed. Example: with a
                // list of A, B and C and an incoming list of only B, A and C end unchecked and B
                // checked.
                foreach (TradeAccountEntity accountInfo in TradeAccList)
                {
                    bool isExist = false;
                    foreach (TradeAccountEntity tradeAccountInfo in tradeaccounts)
                    {
                        if (tradeAccountInfo.TradeAccount.Equals(accountInfo.TradeAccount))
                        {
                            isExist = true;
                            break;
                        }
                    }
                    accountInfo.IsChecked = isExist;
                }
            }
        }
        #endregion

        #region 成员函数
        /// <summary>
        /// 加载数据，包含界面数据：账户信息 合约代码以及界面设置参数
        /// </summary>
        private void InitLoadData()
        {
            LoadInitData();
            LoadSettings();
        }

        /// <summary>
        /// 账户数据
        /// </summary>
        private void LoadInitData()
        {
            // Accounts are loaded first so that the linked message's selection has entries to
            // mark.
            LoadTradeAccData();

            GangedMsg msg = GetGangedMsg();
            // With no linked message, every account stays checked and no contract is chosen.
            if (msg == null)
            {
                return;
            }
            SetTradeAccounts(msg.TradeAccounts);
            // The order matters: check marks are applied first, then read back into
            // selectedTradeAccounts and the summary text, and only then is the contract priced.
            GetTradeAccount();
            SetContractCode(msg.ContractCodeId);
        }

        /// <summary>
        /// 加载账户数据
        /// </summary>
        private void LoadTradeAccData()
        {
            lock (tradeAccList)
            {
                // Works on a snapshot of the shared account list and clones each entry, so the
                // check marks set in this panel are kept on its own entities.
                ObservableCollection<TradeAccountEntity> tradeAccountList = new ObservableCollection<TradeAccountEntity>(DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList);
                TradeAccList.Clear();
                foreach (TradeAccountEntity item in tradeAccountList)
                {
                    TradeAccountEntity tradeAccountInfo = (TradeAccountEntity)item.Clone();
                    // Every account starts checked; a linked message may uncheck some of them
                    // afterwards.
                    tradeAccountInfo.IsChecked = true;
                    this.TradeAccList.Add(tradeAccountInfo);
                }
            }
        }

        /// <summary>
        /// 交易设定
        /// </summary>
        private void LoadSettings()
        {
            // The immediate draft takes its price type from the cover order settings. The trigger
            // draft starts at an appointed price, and that setter also hides nothing but disables
            // the trigger offset and recomputes the trigger prices.
            SelectedPlaceOrderPriceType = GlSysSettings.SysBaseSettings.SysTradeSettings.CoverOrderSettings.PlaceOrderPriceType;
            SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.AppointPrice;
        }

        /// <summary>
        /// 设置联动的价格类型
        /// </summary>
        /// <param name="poe"></param>
        /// <param name="placeOrderPriceType"></param>
        /// <param name="tickEntity"></param>
        protected void SetGangedPlaceOrderPrice(ref PlaceOrderEntity poe, PlaceOrderPriceType placeOrderPriceType, TickDeepLevelEntity tickEntity)
        {
            // Without a tick there is nothing to read, so the draft is left exactly as it was.
            if (tickEntity == null)
            {
                return;
            }
            // isConvert turns false for types with no case below, such as an appointed or a market
            // price, and the draft is then left unchanged.
            bool isConvert = true;
            double price = 0;
            bool isDelPOEntity = false;
            switch (placeOrderPriceType)
            {
                case PlaceOrderPriceType.LastPrice:
                    price = tickEntity.Tick.last;
                    break;
                // Resting and opponent prices differ by side, so they write the buy and sell
                // display prices straight from the top bid/ask level and skip the single-price
                // path. Example: bid 3500 and ask 3501 give resting buy 3500 and sell 3501, and
                // opponent buy 3501 and sell 3500.
                case PlaceOrderPriceType.RestingPrice:
                    isDelPOEntity = true;
                    poe.PlaceOrderDisplayPrice.BuyPrice = tickEntity.Tick.bidAsks[0].bid;
                    poe.PlaceOrderDisplayPrice.SellPrice = tickEntity.Tick.bidAsks[0].ask;
                    break;
                case PlaceOrderPriceType.OpponentPrice:
                    isDelPOEntity = true;
                    poe.PlaceOrderDisplayPrice.BuyPrice = tickEntity.Tick.bidAsks[0].ask;
                    poe.PlaceOrderDisplayPrice.SellPrice = tickEntity.Tick.bidAsks[0].bid;
                    break;
                case PlaceOrderPriceType.UpperLimitPrice:
                    price = tickEntity.Tick.upperLimit;
                    break;
                case PlaceOrderPriceType.LowerLimitPrice:
                    price = tickEntity.Tick.lowerLimit;
                    break;
                case PlaceOrderPriceType.AskOnePrice:
                    price = tickEntity.Tick.bidAsks[0].ask;
                    break;
                case PlaceOrderPriceType.BidOnePrice:
                    price = tickEntity.Tick.bidAsks[0].bid;
                    break;
                case PlaceOrderPriceType.HighPrice:
                    price = tickEntity.Tick.high;
                    break;
                case PlaceOrderPriceType.LowPrice:
                    price = tickEntity.Tick.low;
                    break;
                default:
                    isConvert = false;
                    break;
            }
            // A single price goes through SetPoEntityPrice, which rounds it and returns a copy;
            // writing that copy into the ref parameter replaces the caller's draft field.
            if (isConvert && !isDelPOEntity)
            {
                poe = SetPoEntityPrice(poe, price);
            }
        }

        /// <summary>
        /// 设置或者单价格
        /// </summary>
        /// <param name="poe"></param>
        /// <param name="orderPrice"></param>
        protected PlaceOrderEntity SetPoEntityPrice(PlaceOrderEntity poe, double orderPrice)
        {
            // Works on a copy, so the returned entity carries the new detail price; the caller
            // decides whether to store it.
            PlaceOrderEntity tempPoe = poe.Clone() as PlaceOrderEntity;
            // Rounding needs the contract's price exponent, so it is skipped until a contract with
            // a code is set. The getter creates an empty contract entity when none exists, so this
            // read does not fail before a contract is chosen.
            if (!string.IsNullOrEmpty(CurrentCPEntity.ContractProperty.codeId.code))
            {
                orderPrice = TickDeepLevelEntity.GetRound(orderPrice, (int)currentCPEntity.ContractProperty.nPriceExponent);
            }

            tempPoe.PO.detail.price = orderPrice;
            // Reference checks pick which text box to refresh. That text property's setter parses
            // the value back into the current draft's detail price, so the draft passed in also
            // gets the new price. An entity that is neither draft gets no text update.
            if (object.ReferenceEquals(poe, poEntity))
            {
                PoEntityPrice = string.Format("{0}", orderPrice);
            }
            else if (object.ReferenceEquals(poe, triggerPoEntity))
            {
                TriggerPoEntityPrice = string.Format("{0}", orderPrice);
            }

            // The display prices are written on the entity passed in, not on the copy. All four
            // start equal, and the offset calculators then spread them apart by side.
            poe.PlaceOrderDisplayPrice.BuyPrice = orderPrice;
            poe.PlaceOrderDisplayPrice.SellPrice = orderPrice;
            poe.PlaceOrderDisplayPrice.TriggerBuyPrice = orderPrice;
            poe.PlaceOrderDisplayPrice.TriggerSellPrice = orderPrice;
            return tempPoe;
        }

        /// <summary>
        /// Steps the price by one PriceTick; for example 3500 with a tick of 0.2 gives 3500.2 up or
        /// 3499.8 down. The copy returned by SetPoEntityPrice is not kept. The change reaches poe
        /// through its display prices and through the text setter, because callers pass one of the
        /// two draft fields.
        /// </summary>
        private void UpDownOrderPrice(bool isIncrease, ref PlaceOrderEntity poe)
        {
            double price = poe.PO.detail.price;

            if (isIncrease)
            {
                price += CurrentCPEntity.PriceTick;
            }
            else
            {
                price -= CurrentCPEntity.PriceTick;
            }
            this.SetPoEntityPrice(poe, price);
        }

        /// <summary>
        /// 设置浮动点
        /// </summary>
        /// <param name="poe"></param>
        private void CalcOffsetPrice(ref PlaceOrderEntity poe, ContractPropertyEntity cpe, bool useDisplayPrice = false)
        {
            // A missing draft or contract leaves the display prices untouched.
            if (poe == null || cpe == null)
            {
                return;
            }
            // The offset is reread from the global place-order settings on each call, so a
            // settings change shows on the next recompute.
            poe.PO.detail.offset = GlSysSettings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.Offset;
            // The offset counts price ticks: buying adds it and selling subtracts it. Example:
            // offset 2, PriceTick 0.2 and base 3500 give buy 3500.4 and sell 3499.6.
            double orderOffsetPrice = poe.PO.detail.offset * cpe.PriceTick;

            double buyprice = 0.0;
            double sellPrice = 0.0;

            // useDisplayPrice keeps side-specific bases such as resting or opponent prices.
            // Otherwise both sides start from the single detail price.
            if (useDisplayPrice)
            {
                buyprice = poe.PlaceOrderDisplayPrice.BuyPrice;
                sellPrice = poe.PlaceOrderDisplayPrice.SellPrice;
            }
            else
            {
                buyprice = sellPrice = poe.PO.detail.price;
            }

            poe.PlaceOrderDisplayPrice.BuyPrice = buyprice + orderOffsetPrice;
            poe.PlaceOrderDisplayPrice.SellPrice = sellPrice - orderOffsetPrice;
        }

        /// <summary>
        /// Builds two layers. The trigger prices are the base moved by TriggerOffset ticks, and the
        /// order prices are those trigger prices moved again by the settings offset. Example: base
        /// 3500, TriggerOffset 3, offset 2 and tick 0.2 give trigger buy 3500.6 and trigger sell
        /// 3499.4, then order buy 3501.0 and order sell 3499.0.
        /// </summary>
        protected virtual void CalcTriggerOffsetPrice(ref PlaceOrderEntity triggerPoe, ContractPropertyEntity cpe, bool useDisplayPrice = false)
        {
            if (triggerPoe == null || cpe == null)
            {
                return;
            }

            double buyprice = 0.0;
            double sellPrice = 0.0;

            if (useDisplayPrice)
            {
                buyprice = triggerPoe.PlaceOrderDisplayPrice.BuyPrice;
                sellPrice = triggerPoe.PlaceOrderDisplayPrice.SellPrice;
            }
            else
            {
                buyprice = sellPrice = triggerPoe.PO.detail.price;
            }

            triggerPoe.PO.detail.offset = GlSysSettings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.Offset;
            double offsetPrice = triggerPoe.TriggerOffset * cpe.PriceTick;
            triggerPoe.PlaceOrderDisplayPrice.TriggerBuyPrice = buyprice + offsetPrice;
            triggerPoe.PlaceOrderDisplayPrice.TriggerSellPrice = sellPrice - offsetPrice;

            double orderOffsetPrice = triggerPoe.PO.detail.offset * cpe.PriceTick;
            triggerPoe.PlaceOrderDisplayPrice.BuyPrice = triggerPoe.PlaceOrderDisplayPrice.TriggerBuyPrice + orderOffsetPrice;
            triggerPoe.PlaceOrderDisplayPrice.SellPrice = triggerPoe.PlaceOrderDisplayPrice.TriggerSellPrice - orderOffsetPrice;
        }
        #endregion

        #region 绑定属性
        /// <summary>
        /// 选中的交易账户
        /// </summary>
        protected List<TradeAccountID> selectedTradeAccounts = new List<TradeAccountID>();
    
        /// <summary>
        /// Rule used by every order calculation. Its type and value are kept in step by the two
        /// SelectedPlaceOrderRule properties, and it starts as a fixed quantity of one.
        /// </summary>
        PlaceOrderRule currentPlaceOrderRule = new PlaceOrderRule()
        {
            type = PlaceOrderRuleType.Fixed,
            value = 1
        };

        /// <summary>
        /// Immediate order draft. Code often changes the field directly and then reassigns it here
        /// only to raise the change notification for bindings.
        /// </summary>
        public PlaceOrderEntity PoEntity
        {
            get
            {
                return poEntity;
            }
            set
            {
                poEntity = value;
                RaisePropertyChanged("PoEntity");
            }
        }

        /// <summary>
        /// Starts as a limit-price order using the settings offset read once when the object is
        /// built; later offset calculations reread the setting.
        /// </summary>
        private PlaceOrderEntity poEntity = new PlaceOrderEntity()
        {
            PO =
            {
                detail =
                {
                    orderPriceType = OrderPriceType.Price,
                    orderSource = "立即单",
                    offset = GlSysSettings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.Offset,
                    aimType = AimType.Postion,
                }
            }
        };

        public PlaceOrderEntity TriggerPoEntity
        {
            get
            {
                return triggerPoEntity;
            }
            set
            {
                triggerPoEntity = value;
                RaisePropertyChanged("TriggerPoEntity");
            }
        }

        /// <summary>
        /// The trigger draft starts with no offset; CalcTriggerOffsetPrice sets it from the
        /// settings whenever it runs.
        /// </summary>
        private PlaceOrderEntity triggerPoEntity = new PlaceOrderEntity()
        {
            PO =
            {
                detail =
                {
                    orderPriceType = OrderPriceType.Price,
                    orderSource = "触发单",
                    offset = 0,
                    aimType = AimType.Postion,
                }
            },
        };

        public AdjustPositionPara AdjustPositionParams
        {
            get
            {
                // Created on first read with an offset text of 0, which the adjustment code treats
                // as nothing to do.
                return adjustPositionParams ?? (adjustPositionParams = new AdjustPositionPara()
                {
                    AdjustOffset = "0"
                });
            }
            set
            {
                adjustPositionParams = value;
                RaisePropertyChanged("AdjustPositionParams");
            }
        }

        private AdjustPositionPara adjustPositionParams;

        /// <summary>
        /// Shared result of the last calculation from any flow. The confirm windows are given this
        /// list and the Send commands read its checked rows, so a new calculation replaces what an
        /// open dialog shows.
        /// </summary>
        public List<PlaceOrderEntity> RspPlaceOrderList
        {
            get
            {
                return rspPlaceOrderList ?? (rspPlaceOrderList = new List<PlaceOrderEntity>());
            }
            set
            {
                rspPlaceOrderList = value;
                RaisePropertyChanged("RspPlaceOrderList");
            }
        }

        private List<PlaceOrderEntity> rspPlaceOrderList;

        /// <summary>
        /// Direction used by the trigger commands; it is turned into text and parsed back into a
        /// Direct inside CalcTriggerPlaceOrder.
        /// </summary>
        public Direct TriggerOrderDirect
        {
            get
            {
                return triggerOrderDirect;
            }
            set
            {
                triggerOrderDirect = value;
                RaisePropertyChanged("TriggerOrderDirect");
            }
        }

        private Direct triggerOrderDirect;

        /// <summary>
        /// 选中的下单规则类型
        /// </summary>
        public PlaceOrderRuleType SelectedPlaceOrderRuleType
        {
            get
            {
                return selectedPlaceOrderRuleType;
            }
            set
            {
                selectedPlaceOrderRuleType = value;
                RaisePropertyChanged("SelectedPlaceOrderRuleType");
                // Mirrors the choice into the rule used for orders. Only rule types other than
                // Fixed and Margin enable the extra rule settings.
                currentPlaceOrderRule.type = selectedPlaceOrderRuleType;
                EnablePlaceOrderRuleSetting = value != PlaceOrderRuleType.Fixed
                                                && value != PlaceOrderRuleType.Margin;
            }
        }

        private PlaceOrderRuleType selectedPlaceOrderRuleType = PlaceOrderRuleType.Fixed;

        /// <summary>
        /// 选中的下单规则数值
        /// </summary>
        public double SelectedPlaceOrderRuleValue
        {
            get
            {
                return selectedplaceOrderRuleValue;
            }
            set
            {
                selectedplaceOrderRuleValue = value;
                RaisePropertyChanged("SelectedPlaceOrderRuleValue");
                // Stored raw; TransPlaceOrderRule divides it by 100 for the Margin type when
                // orders are built.
                currentPlaceOrderRule.value = value;
            }
        }

        private double selectedplaceOrderRuleValue = 1;

        /// <summary>
        /// 下单价格类型
        /// </summary>
        public PlaceOrderPriceType SelectedPlaceOrderPriceType
        {
            get
            {
                // Reading the value also refreshes PoPriceVisible, so the price box shows only for
                // an appointed price.
                this.PoPriceVisible = selectedPlaceOrderPriceType == PlaceOrderPriceType.AppointPrice ? true : false;
                return this.selectedPlaceOrderPriceType;
            }
            set
            {
                this.selectedPlaceOrderPriceType = value;
                RaisePropertyChanged("SelectedPlaceOrderPriceType");
                // Only a market-price choice makes the draft a market order; every other type
                // keeps a limit price.
                PoEntity.PO.detail.orderPriceType = selectedPlaceOrderPriceType == PlaceOrderPriceType.MarketPrice ? OrderPriceType.MarketPrice : OrderPriceType.Price;
            }
        }

        private PlaceOrderPriceType selectedPlaceOrderPriceType;

        /// <summary>
        /// 下单价格类型
        /// </summary>
        public PlaceOrderPriceType SelectedPlaceOrderPriceTypeTrigger
        {
            get
            {
                return selectedPlaceOrderPriceTypeTrigger;
            }
            set
            {
                selectedPlaceOrderPriceTypeTrigger = value;
                RaisePropertyChanged("SelectedPlaceOrderPriceTypeTrigger");
                // Same rule as the immediate selector: only a market-price choice makes the
                // trigger draft a market order.
                TriggerPoEntity.PO.detail.orderPriceType = selectedPlaceOrderPriceTypeTrigger == PlaceOrderPriceType.MarketPrice ? OrderPriceType.MarketPrice : OrderPriceType.Price;

                // The price box is shown only for an appointed price. The trigger offset is
                // editable only for types that follow the market, and turning it off recomputes
                // the trigger prices through the TriggerOffsetEnable setter.
                this.TriggerPoPriceVisible = value == PlaceOrderPriceType.AppointPrice ? true : false;
                this.TriggerOffsetEnable = (value == PlaceOrderPriceType.AppointPrice || value == PlaceOrderPriceType.MarketPrice) ? false : true;
            }
        }

        private PlaceOrderPriceType selectedPlaceOrderPriceTypeTrigger;

        /// <summary>
        /// 当前选中的深度行情实体
        /// </summary>
        public TickDeepLevelEntity CurrentTickEntity
        {
            get
            {
                return this.currentTickEntity;
            }
            set
            {
                currentTickEntity = value;
                RaisePropertyChanged("CurrentTickEntity");
            }
        }

        private TickDeepLevelEntity currentTickEntity = null;

        /// <summary>
        /// 当前合约属性
        /// </summary>
        public ContractPropertyEntity CurrentCPEntity
        {
            get
            {
                // Never returns null: a blank entity is created on first read so that price code
                // can dereference it before any contract arrives.
                return currentCPEntity ?? (currentCPEntity = new ContractPropertyEntity());
            }
            set
            {
                currentCPEntity = value;
                RaisePropertyChanged("CurrentCPEntity");
                // Assigning null, or a contract without a code, only notifies; a real contract
                // reprices both drafts.
                if (currentCPEntity == null || currentCPEntity.ContractProperty == null || string.IsNullOrEmpty(currentCPEntity.ContractProperty.codeId.code))
                {
                    return;
                }
                SetContractCode(currentCPEntity.ContractProperty.codeId);
            }
        }

        private ContractPropertyEntity currentCPEntity = null;

        /// <summary>
        /// 当前合约代码
        /// </summary>
        public CodeID CurrentCodeId
        {
            get
            {
                return currentCodeId;
            }
            set
            {
                // Any assignment reprices through SetContractCode, which ignores an empty code.
                currentCodeId = value;
                RaisePropertyChanged("CurrentCodeId");
                SetContractCode(currentCodeId);
            }
        }

        private CodeID currentCodeId;

        /// <summary>
        /// 三角形下面文本框的报单价格数据
        /// </summary>
        public string TriggerPoEntityPrice
        {
            get
            {
                return triggerPoEntityPrice;
            }
            set
            {
                triggerPoEntityPrice = value;
                RaisePropertyChanged("TriggerPoEntityPrice");

                // Text that does not parse sets the trigger draft's price to 0, since TryParse
                // leaves 0 on failure.
                double price;
                double.TryParse(value, out price);
                TriggerPoEntity.PO.detail.price = price;
            }
        }

        private string triggerPoEntityPrice;

        /// <summary>
        /// 委托单下面文本框的报单价格数据
        /// </summary>
        public string PoEntityPrice
        {
            get
            {
                return poEntityPrice;
            }
            set
            {
                poEntityPrice = value;
                RaisePropertyChanged("PoEntityPrice");

                // Text that does not parse sets the immediate draft's price to 0, for the same
                // reason as the trigger box.
                double price;
                double.TryParse(value, out price);
                PoEntity.PO.detail.price = price;
            }
        }

        private string poEntityPrice;

        /// <summary>
        /// 锁定合约属性
        /// </summary>
        public bool UnlockContractProperty
        {
            // While this is false, contract messages from linked windows are ignored.
            get { return unlockContractProperty; }
            set
            {
                unlockContractProperty = value;
                RaisePropertyChanged("UnlockContractProperty");
            }
        }

        private bool unlockContractProperty = true;

        /// <summary>
        /// 是否启用下单方式
        /// </summary>
        public bool EnablePlaceOrderRuleSetting
        {
            get
            {
                return enablePlaceOrderRuleSetting;
            }
            set
            {
                enablePlaceOrderRuleSetting = value;
                RaisePropertyChanged("EnablePlaceOrderRuleSetting");
            }
        }

        private bool enablePlaceOrderRuleSetting;

        /// <summary>
        /// 至少一手
        /// </summary>
        public bool AtLeastOneLot
        {
            get
            {
                return atLeastOneLot;
            }
            set
            {
                atLeastOneLot = value;
                RaisePropertyChanged("AtLeastOneLot");
            }
        }

        private bool atLeastOneLot;

        /// <summary>
        /// 需要对冲反手
        /// </summary>
        public bool BackhandCover
        {
            get
            {
                return backhandCover;
            }
            set
            {
                backhandCover = value;
                RaisePropertyChanged("BackhandCover");
            }
        }

        private bool backhandCover;

        /// <summary>
        /// 自动开平
        /// </summary>
        public bool IsAutoOpenCover
        {
            get
            {
                return isAutoOpenCover;
            }
            set
            {
                isAutoOpenCover = value;
                RaisePropertyChanged("IsAutoOpenCover");
                // Turning it on makes the draft's position type automatic and clears the cover
                // assistant flag; CalcPlaceOrder then also runs CalcAutoOpenCover. Turning it off
                // leaves the position type as it was. The view is told of the new state either
                // way.
                if (isAutoOpenCover)
                {
                    poEntity.PO.detail.psType = PositionType.Auto;
                    // Reassigning the same object raises the change notification for bindings.
                    PoEntity = poEntity;
                    useAssistantSetting = false;
                }
                view.ShowWindows(ViewName.None, "isAutoOpenCover", isAutoOpenCover);
            }
        }

        private bool isAutoOpenCover;

        /// <summary>
        /// 触发单自动开平
        /// </summary>
        public bool IsTriggerAutoOpenCover
        {
            get
            {
                return isTriggerAutoOpenCover;
            }
            set
            {
                isTriggerAutoOpenCover = value;
                RaisePropertyChanged("IsTriggerAutoOpenCover");
                // Same handling as IsAutoOpenCover, applied to the trigger draft and the trigger
                // assistant flag.
                if (isTriggerAutoOpenCover)
                {
                    triggerPoEntity.PO.detail.psType = PositionType.Auto;
                    TriggerPoEntity = triggerPoEntity;
                    useTriggerAssistantSetting = false;
                }
                view.ShowWindows(ViewName.None, "isTriggerAutoOpenCover", isTriggerAutoOpenCover);
            }
        }

        private bool isTriggerAutoOpenCover;

        /// <summary>
        /// 开启一键下单
        /// </summary>
        public bool UseOneKeyPlaceOrder
        {
            get
            {
                return useOneKeyPlaceOrder;
            }
            set
            {
                useOneKeyPlaceOrder = value;
                RaisePropertyChanged("UseOneKeyPlaceOrder");
                // Only switching on shows the dialog, whose text lists the number keys for quick
                // orders.
                if (useOneKeyPlaceOrder)
                {
                    view.ShowWindows(ViewName.ConfirmDialog,
                                   string.Format("启动一键下单之后，您可以按0，1，2，3，4五个数字键进行快捷下单！\r\n\r\n1 - 按当前设定价买入；\r\n2 - 按叫买价买入；\r\n3 - 按当前设定价卖出；\r\n4 - 按叫卖价卖出"));
                }
            }
        }

        private bool useOneKeyPlaceOrder;

        /// <summary>
        /// 确认界面出现
        /// </summary>
        public bool IsShowConfirmOrderDialog
        {
            get
            {
                return isShowConfirmOrderDialog;
            }
            set
            {
                isShowConfirmOrderDialog = value;
                RaisePropertyChanged("IsShowConfirmOrderDialog");
                // Lets a derived class react through SetIsShowConfirmOrderDialog after the value
                // changes.
                SetIsShowConfirmOrderDialog();
            }
        }

        private bool isShowConfirmOrderDialog;

        /// <summary>
        /// 触发单界面出现
        /// </summary>
        public bool IsShowTriggerOrderDialog
        {
            get
            {
                return isShowTriggerOrderDialog;
            }
            set
            {
                isShowTriggerOrderDialog = value;
                RaisePropertyChanged("IsShowTriggerOrderDialog");
            }
        }

        private bool isShowTriggerOrderDialog;

        public bool IsShowModeOrderDialog
        {
            get
            {
                return isShowModeOrderDialog;
            }
            set
            {
                isShowModeOrderDialog = value;
                RaisePropertyChanged("IsShowModeOrderDialog");
            }
        }

        private bool isShowModeOrderDialog;

        /// <summary>
        /// 调仓界面出现
        /// </summary>
        public bool IsShowAdjustOrderDialog
        {
            get
            {
                return isShowAdjustOrderDialog;
            }
            set
            {
                isShowAdjustOrderDialog = value;
                RaisePropertyChanged("IsShowAdjustOrderDialog");
            }
        }

        private bool isShowAdjustOrderDialog;

        /// <summary>
        /// Empty hook called after IsShowConfirmOrderDialog changes; derived panels can override
        /// it.
        /// </summary>
        protected virtual void SetIsShowConfirmOrderDialog()
        {

        }

        /// <summary>
        /// When true, PlaceOrder pulls conditions from coverAssistantVM and labels orders as
        /// assistant orders. Auto open/cover and the cover position type clear the field directly,
        /// bypassing this setter.
        /// </summary>
        public bool UseAssistantSetting
        {
            get
            {
                return useAssistantSetting;
            }
            set
            {
                useAssistantSetting = value;
                RaisePropertyChanged("UseAssistantSetting");
            }
        }

        private bool useAssistantSetting;

        /// <summary>
        /// When true, PlaceTriggerOrder pulls cover conditions from coverAssistantVM, and each
        /// trigger result row is flagged with it.
        /// </summary>
        public bool UseTriggerAssistantSetting
        {
            get
            {
                return useTriggerAssistantSetting;
            }
            set
            {
                useTriggerAssistantSetting = value;
                RaisePropertyChanged("UseTriggerAssistantSetting");
            }
        }

        private bool useTriggerAssistantSetting;

        /// <summary>
        /// When true, trigger conditions come from coverTriggerVM; otherwise PlaceTriggerOrder
        /// builds a single condition from the current tick.
        /// </summary>
        public bool UseTriggerSetting
        {
            get
            {
                return useTriggerSetting;
            }
            set
            {
                useTriggerSetting = value;
                RaisePropertyChanged("UseTriggerSetting");
            }
        }

        private bool useTriggerSetting;

        /// <summary>
        /// Chooses between conditional adjustment with coverTriggerVM's conditions and direct
        /// adjustment in PlaceAdjustOrder.
        /// </summary>
        public bool UseAdjustSetting
        {
            get
            {
                return useAdjustSetting;
            }
            set
            {
                useAdjustSetting = value;
                RaisePropertyChanged("UseAdjustSetting");
            }
        }

        private bool useAdjustSetting;

        /// <summary>
        /// 是否显示助手设置
        /// </summary>
        public bool ShowAssistantSetting
        {
            get
            {
                return showAssistantSetting;
            }
            set
            {
                showAssistantSetting = value;
                RaisePropertyChanged("ShowAssistantSetting");
            }
        }

        private bool showAssistantSetting;

        /// <summary>
        /// 是否显示触发设置
        /// </summary>
        public bool ShowTriggerSetting
        {
            get
            {
                return showTriggerSetting;
            }
            set
            {
                showTriggerSetting = value;
                RaisePropertyChanged("ShowTriggerSetting");
            }
        }

        private bool showTriggerSetting;

        /// <summary>
        /// 是否显示设置
        /// </summary>
        public bool ShowSettings
        {
            get
            {
                return showSettings;
            }
            set
            {
                showSettings = value;
                RaisePropertyChanged("ShowSettings");
            }
        }

        private bool showSettings;

        public bool PoPriceVisible
        {
            get
            {
                return poPriceVisible;
            }
            set
            {
                this.poPriceVisible = value;
                RaisePropertyChanged("PoPriceVisible");
            }
        }

        private bool poPriceVisible = true;

        public bool TriggerPoPriceVisible
        {
            get
            {
                return triggerPoPriceVisible;
            }
            set
            {
                this.triggerPoPriceVisible = value;
                RaisePropertyChanged("TriggerPoPriceVisible");
            }
        }

        private bool triggerPoPriceVisible = true;


        public bool TriggerOffsetEnable
        {
            get
            {
                return triggerOffsetEnable;
            }
            set
            {
                triggerOffsetEnable = value;
                RaisePropertyChanged("TriggerOffsetEnable");
                // Disabling the offset recomputes the trigger prices at once, so the trigger
                // display prices match the current base.
                if (!value)
                {
                    ChangeTriggerOrderOffsetCmdExecute();
                }
            }
        }

        private bool triggerOffsetEnable;

        /// <summary>
        /// 账户列表
        /// </summary>
        public ObservableCollection<TradeAccountEntity> TradeAccList
        {
            get
            {
                // Locks on the current collection object; the setter locks the old object while
                // swapping in the new one.
                lock (tradeAccList)
                {
                    return tradeAccList;
                }
            }
            set
            {
                lock (tradeAccList)
                {
                    tradeAccList = value;
                    RaisePropertyChanged("TradeAccList");
                }
            }
        }

        private ObservableCollection<TradeAccountEntity> tradeAccList = new ObservableCollection<TradeAccountEntity>();

        /// <summary>
        /// Summary text for the selection, built by GetTradeAccount.
        /// </summary>
        public string SelectedTradeInfo
        {
            get
            {
                return selectedTradeInfo;
            }
            set
            {
                selectedTradeInfo = value;
                RaisePropertyChanged("SelectedTradeInfo");
            }
        }

        private string selectedTradeInfo;
        #endregion

        #region 绑定Command
        /// <summary>
        /// Each command is created on first access and then reused, so the bindings get the same
        /// instance on every read.
        /// </summary>
        private RelayCommand<string> placeOrderCmd;
        public RelayCommand<string> PlaceOrderCmd
        {
            get
            {
                return placeOrderCmd ?? (placeOrderCmd = new RelayCommand<string>(PlaceOrderCmdExecute));
            }
        }


        /// <summary>
        /// Recomputes the immediate orders and opens the prompt window without sending anything.
        /// </summary>
        private RelayCommand<string> promptPlaceOrderCmd;
        public RelayCommand<string> PromptPlaceOrderCmd
        {
            get
            {
                return promptPlaceOrderCmd ?? (promptPlaceOrderCmd = new RelayCommand<string>(PromptPlaceOrderCmdExecute));
            }
        }
        /// <summary>
        /// Sends the rows checked in the confirm window.
        /// </summary>
        private RelayCommand sendPlaceOrderCmd;
        public RelayCommand SendPlaceOrderCmd
        {
            get
            {
                return sendPlaceOrderCmd ?? (sendPlaceOrderCmd = new RelayCommand(SendPlaceOrderCmdExecute));
            }
        }


        /// <summary>
        /// Starts the trigger flow: validate, calculate, then send or confirm.
        /// </summary>
        private RelayCommand triggerPlaceOrderCmd;
        public RelayCommand TriggerPlaceOrderCmd
        {
            get
            {
                return triggerPlaceOrderCmd ?? (triggerPlaceOrderCmd = new RelayCommand(TriggerPlaceOrderCmdExecute));
            }
        }

        private RelayCommand promptTriggerPlaceOrderCmd;
        public RelayCommand PromptTriggerPlaceOrderCmd
        {
            get
            {
                return promptTriggerPlaceOrderCmd ?? (promptTriggerPlaceOrderCmd = new RelayCommand(PromptTriggerPlaceOrderCmdExecute));
            }
        }

        private RelayCommand sendTriggerPlaceOrderCmd;
        public RelayCommand SendTriggerPlaceOrderCmd
        {
            get
            {
                return sendTriggerPlaceOrderCmd ?? (sendTriggerPlaceOrderCmd = new RelayCommand(SendTriggerPlaceOrderCmdExecute));
            }
        }

        /// <summary>
        /// Starts position adjustment from the current adjustment inputs.
        /// </summary>
        private RelayCommand adjustPlaceOrderCmd;
        public RelayCommand AdjustPlaceOrderCmd
        {
            get
            {
                return adjustPlaceOrderCmd ?? (adjustPlaceOrderCmd = new RelayCommand(AdjustPlaceOrderCmdExecute));
            }
        }

        private RelayCommand sendAdjustPlaceOrderCmd;
        public RelayCommand SendAdjustPlaceOrderCmd
        {
            get
            {
                return sendAdjustPlaceOrderCmd ?? (sendAdjustPlaceOrderCmd = new RelayCommand(SendAdjustPlaceOrderCmdExecute));
            }
        }

        /// <summary>
        /// Starts the mode flow, using the direction and conditions of the mode settings.
        /// </summary>
        private RelayCommand modePlaceOrderCmd;
        public RelayCommand ModePlaceOrderCmd
        {
            get
            {
                return modePlaceOrderCmd ?? (modePlaceOrderCmd = new RelayCommand(ModePlaceOrderCmdExecute));
            }
        }

        private RelayCommand promptModePlaceOrderCmd;
        public RelayCommand PromptModePlaceOrderCmd
        {
            get
            {
                return promptModePlaceOrderCmd ?? (promptModePlaceOrderCmd = new RelayCommand(PromptModePlaceOrderCmdExecute));
            }
        }

        private RelayCommand sendModePlaceOrderCmd;
        public RelayCommand SendModePlaceOrderCmd
        {
            get
            {
                return sendModePlaceOrderCmd ?? (sendModePlaceOrderCmd = new RelayCommand(SendModePlaceOrderCmdExecute));
            }
        }

        private RelayCommand showAccountTradeSettingsCmd;
        public RelayCommand ShowAccountTradeSettingsCmd
        {
            get
            {
                return showAccountTradeSettingsCmd ?? (showAccountTradeSettingsCmd = new RelayCommand(ShowAccountTradeSettingsCmdExecute));
            }
        }

        private RelayCommand<string> selectPlaceOrderPriceCmd;
        public RelayCommand<string> SelectPlaceOrderPriceCmd
        {
            get
            {
                return selectPlaceOrderPriceCmd ?? (selectPlaceOrderPriceCmd = new RelayCommand<string>(SelectPlaceOrderPriceCmdExecute));
            }
        }

        /// <summary>
        /// Bound to the spin buttons of the immediate price box; each spin moves the price by one
        /// tick.
        /// </summary>
        private RelayCommand<SpinEventArgs> upDownOrderPriceCmd;
        public RelayCommand<SpinEventArgs> UpDownOrderPriceCmd
        {
            get
            {
                return upDownOrderPriceCmd ?? (upDownOrderPriceCmd = new RelayCommand<SpinEventArgs>(UpDownOrderPriceCmdExecute));
            }
        }

        private RelayCommand<SpinEventArgs> upDownTriggerOrderPriceCmd;
        public RelayCommand<SpinEventArgs> UpDownTriggerOrderPriceCmd
        {
            get
            {
                return upDownTriggerOrderPriceCmd ?? (upDownTriggerOrderPriceCmd = new RelayCommand<SpinEventArgs>(UpDownTriggerOrderPriceCmdExecute));
            }
        }

        private RelayCommand changeOrderOffsetCmd;
        public RelayCommand ChangeOrderOffsetCmd
        {
            get
            {
                return changeOrderOffsetCmd ?? (changeOrderOffsetCmd = new RelayCommand(ChangeOrderOffsetCmdExecute));
            }
        }

        private RelayCommand changeTriggerOrderOffsetCmd;
        public RelayCommand ChangeTriggerOrderOffsetCmd
        {
            get
            {
                return changeTriggerOrderOffsetCmd ?? (changeTriggerOrderOffsetCmd = new RelayCommand(ChangeTriggerOrderOffsetCmdExecute));
            }
        }

        private RelayCommand setPsTypeCmd;
        public RelayCommand SetPsTypeCmd
        {
            get
            {
                return setPsTypeCmd ?? (setPsTypeCmd = new RelayCommand(SetPsTypeCmdExecute));
            }
        }

        private RelayCommand setPsTrigggerTypeCmd;
        public RelayCommand SetPsTrigggerTypeCmd
        {
            get
            {
                return setPsTrigggerTypeCmd ?? (setPsTrigggerTypeCmd = new RelayCommand(SetPsTrigggerTypeCmdExecute));
            }
        }

        private RelayCommand checkTradeAccountCmd;
        public RelayCommand CheckTradeAccountCmd
        {
            get
            {
                return checkTradeAccountCmd ?? (checkTradeAccountCmd = new RelayCommand(CheckTradeAccountCmdExecute));
            }
        }

        private RelayCommand tradeSettingCmd;
        public RelayCommand TradeSettingCmd
        {
            get
            {
                return tradeSettingCmd ?? (tradeSettingCmd = new RelayCommand(TradeSettingCmdExecute));
            }
        }

        private RelayCommand setTriggerOrderDirectCmd;
        public RelayCommand SetTriggerOrderDirectCmd
        {
            get
            {
                return setTriggerOrderDirectCmd ?? (setTriggerOrderDirectCmd = new RelayCommand(SetTriggerOrderDirectCmdExecute));
            }
        }
        #endregion


        /// <summary>
        /// 校验委托单
        /// </summary>
        /// <returns></returns>
        private bool ValidatePlaceOrder()
        {
            // Both checks run even after one fails, so a single click can show two messages.
            bool isValid = true;
            if (selectedTradeAccounts.Count <= 0)
            {
                isValid = false;
                ClientMessage.ShowMessage(string.Format("{0}", "请先选取交易账户"));
            }

            // Only a fixed rule is checked for zero; other rule types leave the quantity to the
            // multi-order calculation.
            if (currentPlaceOrderRule.type == PlaceOrderRuleType.Fixed)
            {
                if (currentPlaceOrderRule.value.Equals(0))
                {
                    isValid = false;
                    ClientMessage.ShowMessage(string.Format("{0}", "下单数量不能为0手"));
                }
            }
            return isValid;
        }

        /// <summary>
        /// 计算委托单
        /// </summary>
        /// <param name="direct"></param>
        /// <returns></returns>
        private List<PlaceOrder> CalcPlaceOrder(string direct)
        {
            Direct orderDirect;
            // A direction text that does not parse leaves the enum default.
            Enum.TryParse(direct, out orderDirect);
            PoEntity.PO.detail.direct = orderDirect;
            // Picks the side's display price, so the price type and offset chosen earlier become
            // the actual order price.
            PoEntity.PO.detail.price = orderDirect == Direct.Buy ? PoEntity.PlaceOrderDisplayPrice.BuyPrice : PoEntity.PlaceOrderDisplayPrice.SellPrice;

            PoEntity.PoRule = TransPlaceOrderRule(this.currentPlaceOrderRule);
            // Expands the draft into orders across selectedTradeAccounts under the rule, with
            // Margin values passed as fractions.
            List<PlaceOrder> placeOrderList = DataManager.Instance.MultiPlaceOrder.MultiOrderCal(selectedTradeAccounts, PoEntity.PO.detail, TransPlaceOrderRule(this.currentPlaceOrderRule));
            if (IsAutoOpenCover)
            {
                // With automatic open/cover the calculated orders go through CalcAutoOpenCover,
                // whose result replaces the list.
                placeOrderList = DataManager.Instance.MultiPlaceOrder.CalcAutoOpenCover(placeOrderList);
            }

            RspPlaceOrderList.Clear();
            foreach (PlaceOrder placeOrder in placeOrderList)
            {
                // A new GUID string gives each calculated order its own client flag.
                placeOrder.clientOrderFlag = Guid.NewGuid().ToString();
                RspPlaceOrderList.Add(new PlaceOrderEntity(placeOrder)
                {
                    UseAssistant = this.useAssistantSetting,
                    PoRule = TransPlaceOrderRule(this.currentPlaceOrderRule)
                });
            }

            // When the calculation returns nothing, the draft itself is listed, so the confirm
            // window still has a row to show.
            if (RspPlaceOrderList.Count == 0)
            {
                RspPlaceOrderList.Add(PoEntity);
            }

            // Returns the raw PlaceOrder list for direct sending, while RspPlaceOrderList wraps
            // the same orders for display.
            return placeOrderList;
        }

        /// <summary>
        /// 计算调仓
        /// </summary>
        /// <returns></returns>
        private List<PlaceOrder> CalcAdjustOrder()
        {
            // Turns the adjustment inputs into a ratio. Add mode uses the add offset, text modes
            // parse AdjustOffset, and null or unparsable text returns null. A ratio of zero also
            // returns null, and every mode but Lever reads the value as a percent, so 10 becomes
            // 0.1.
            float ratio;
            List<PlaceOrder> placeOrderList = new List<PlaceOrder>();
            List<PositionSizeEntity> psList = new List<PositionSizeEntity>();

            if (AdjustPositionParams.adjustModelType == AdjustModelType.Add)
            {
                ratio = AdjustPositionParams.AddOffset;
            }
            else if (AdjustPositionParams.adjustModelType == AdjustModelType.Reduce)
            {
                ratio = (AdjustPositionParams.AddOffset) * -1;
            }
            else
            {
                if (AdjustPositionParams.AdjustOffset == null)
                {
                    return null;
                }
                // Text that is not a number gives no orders.
                if (!float.TryParse(AdjustPositionParams.AdjustOffset, out ratio))
                {
                    return null;
                }
            }

            if (ratio.Equals(0))
            {
                return null;
            }

            if (AdjustPositionParams.adjustModelType != AdjustModelType.Lever)
            {
                ratio /= 100;
            }

            // Reads the data center's live position list, filtered below to the selected accounts.
            psList = DataManager.Instance.DataCenter.PsData.PositionList;
            List<AdjustParam> param = GetAdjustParams(AdjustPositionParams.adjustPositionType, psList);
            PositionsToOrders(param, ratio, AdjustPositionParams.adjustModelType);

            RspPlaceOrderList.Clear();
            foreach (var item in placeOrderList)
            {
                RspPlaceOrderList.Add(new PlaceOrderEntity(item)
                {
                    UseAssistant = this.useAssistantSetting,
                    PoRule = TransPlaceOrderRule(this.currentPlaceOrderRule)
                });
            }

            if (RspPlaceOrderList.Count == 0)
            {
                RspPlaceOrderList.Add(PoEntity);
            }

            return placeOrderList;
        }

        /// <summary>
        /// Works like CalcPlaceOrder but on the trigger draft. Code and aim type are copied from
        /// the immediate draft first, and the side's display price becomes the order price and is
        /// echoed to the trigger text box. Each result row shares the trigger draft's display
        /// prices.
        /// </summary>
        private List<PlaceOrder> CalcTriggerPlaceOrder(string direct)
        {
            Direct orderDirect;
            Enum.TryParse(direct, out orderDirect);
            // 复制PoEntity到TriggerPoEntity
            CopyToTriggerPOEntity(PoEntity, TriggerPoEntity);
            TriggerPoEntity.PO.detail.direct = orderDirect;
            TriggerPoEntity.PO.detail.price = orderDirect == Direct.Buy ? TriggerPoEntity.PlaceOrderDisplayPrice.BuyPrice : TriggerPoEntity.PlaceOrderDisplayPrice.SellPrice;
            // The text setter parses this back into the same detail price, keeping box and draft
            // in step.
            TriggerPoEntityPrice = string.Format("{0}", TriggerPoEntity.PO.detail.price);

            TriggerPoEntity.PoRule = TransPlaceOrderRule(this.currentPlaceOrderRule);

            List<PlaceOrder> placeOrderList = DataManager.Instance.MultiPlaceOrder.MultiOrderCal(selectedTradeAccounts, TriggerPoEntity.PO.detail, TransPlaceOrderRule(this.currentPlaceOrderRule));
            if (IsTriggerAutoOpenCover)
            {
                placeOrderList = DataManager.Instance.MultiPlaceOrder.CalcAutoOpenCover(placeOrderList);
            }

            RspPlaceOrderList.Clear();
            foreach (PlaceOrder placeOrder in placeOrderList)
            {
                placeOrder.clientOrderFlag = Guid.NewGuid().ToString();
                // PlaceOrderDisplayPrice is assigned by reference, so every row points at the
                // trigger draft's display prices and shows the trigger levels.
                PlaceOrderEntity poEntity = new PlaceOrderEntity(placeOrder)
                {
                    PlaceOrderDisplayPrice = this.TriggerPoEntity.PlaceOrderDisplayPrice,
                    UseAssistant = this.useTriggerAssistantSetting,
                    PoRule = TransPlaceOrderRule(this.currentPlaceOrderRule)
                };
                RspPlaceOrderList.Add(poEntity);
            }

            if (RspPlaceOrderList.Count == 0)
            {
                RspPlaceOrderList.Add(TriggerPoEntity);
            }

            return placeOrderList;
        }

        private List<PlaceOrder> CalcModePlaceOrder(string direct)
        {
            // Mode orders are built on the trigger draft, with the direction given by the caller.
            Direct orderDirect;
            Enum.TryParse(direct, out orderDirect);
            // 复制PoEntity到TriggerPoEntity
            CopyModePOEntity(PoEntity, TriggerPoEntity);
            TriggerPoEntity.PO.detail.direct = orderDirect;
            PlaceOrderEntity tempPoEntity = new PlaceOrderEntity();

            // tempPoEntity now refers to the trigger draft itself, so the position type and price
            // set below change TriggerPoEntity; the object made just above is dropped.
            tempPoEntity = TriggerPoEntity;
            // With an open condition enabled the order uses a normal position type; without one it
            // is a cover order.
            if (TradeModeSettingVM.PoModeSetting.EnableOpenCondition)
                tempPoEntity.PO.detail.psType = PositionType.Normal;
            else
                tempPoEntity.PO.detail.psType = PositionType.Cover;

            tempPoEntity.PO.detail.price = orderDirect == Direct.Buy ? TriggerPoEntity.PlaceOrderDisplayPrice.BuyPrice : TriggerPoEntity.PlaceOrderDisplayPrice.SellPrice;

            tempPoEntity.PoRule = TransPlaceOrderRule(this.currentPlaceOrderRule);

            // Unlike the other flows there is no auto open/cover pass here, and the rows carry no
            // assistant flag.
            List<PlaceOrder> placeOrderList = DataManager.Instance.MultiPlaceOrder.MultiOrderCal(selectedTradeAccounts, tempPoEntity.PO.detail, TransPlaceOrderRule(this.currentPlaceOrderRule));

            RspPlaceOrderList.Clear();
            foreach (PlaceOrder placeOrder in placeOrderList)
            {
                placeOrder.clientOrderFlag = Guid.NewGuid().ToString();
                PlaceOrderEntity poEntity = new PlaceOrderEntity(placeOrder)
                {
                    PlaceOrderDisplayPrice = tempPoEntity.PlaceOrderDisplayPrice,
                    PoRule = TransPlaceOrderRule(this.currentPlaceOrderRule)
                };
                RspPlaceOrderList.Add(poEntity);
            }

            if (RspPlaceOrderList.Count == 0)
            {
                RspPlaceOrderList.Add(TriggerPoEntity);
            }

            return placeOrderList;
        }


        /// <summary>
        /// 保存设置界面参数
        /// </summary>
        public void SaveUIParams()
        {
        }


        // 发委托单
        private void PlaceOrder(List<PlaceOrder> poList)
        {
            // Null means nothing was calculated; an empty list still goes on to the batch call.
            if (poList == null)
            {
                return;
            }
            List<CppBllWrapper.ConditionData> conditions = new List<CppBllWrapper.ConditionData>();
            List<CppBllWrapper.ConditionData> addtionConditions = new List<CppBllWrapper.ConditionData>();
            // Assistant conditions are read only when the assistant is on; otherwise empty lists
            // are passed to the batch call.
            if (useAssistantSetting)
            {
                conditions = coverAssistantVM.GetConditions();
                addtionConditions = coverAssistantVM.GetAddtionalConditions();
            }

            // The order source label marks whether each order goes through the cover assistant.
            for (int i = 0; i < poList.Count; i++)
            {
                if (useAssistantSetting)
                {
                    poList[i].detail.orderSource = "平仓助手";
                }
                else
                {
                    poList[i].detail.orderSource = "普通";
                }
            }

            CppBllWrapper.CallResult result = DataManager.Instance.ModelTradingClr.PlaceOrderWithCoverStrategyBatch(poList, conditions, addtionConditions);
            // A non-zero error code shows the message, but the orders are still recorded in
            // OrderData below.
            if (result.errCode != 0)
            {
                ClientMessage.ShowMessage(string.Format("下单失败: {0}", result.errMsg));
            }
            // Records the sent orders whether or not the call succeeded.
            DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
        }

        /// <summary>
        /// 发触发委托单
        /// </summary>
        /// <param name="poList"></param>
        private void PlaceTriggerOrder(List<PlaceOrder> poList)
        {
            // An empty list returns early here, unlike in PlaceOrder.
            if (poList == null || poList.Count == 0)
            {
                return;
            }
            List<CppBllWrapper.ConditionData> triggerConditions = new List<CppBllWrapper.ConditionData>();
            List<CppBllWrapper.ConditionData> TriggeraddtionConditions = new List<CppBllWrapper.ConditionData>();
            List<CppBllWrapper.ConditionData> coverConditions = new List<CppBllWrapper.ConditionData>();
            List<CppBllWrapper.ConditionData> coveraddtionConditions = new List<CppBllWrapper.ConditionData>();
            if (useTriggerSetting)
            {
                triggerConditions = coverTriggerVM.GetTriggerConditions();
                TriggeraddtionConditions = coverTriggerVM.GetTriggerAddtionalConditions();
            }
            else
            {
                // Without trigger settings, one condition is built from the first order's contract
                // and direction, which stand for the whole batch. It needs a cached tick for that
                // contract.
                TickDeepLevelEntity priceTickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(poList[0].detail.codeId.code);
                if (priceTickEntity == null)
                {
                    ClientMessage.ShowMessage(string.Format("触发单失败: {0}", "没有行情数据"));
                    return;
                }
                Direct direct = poList[0].detail.direct;

                ConditionData conditionData = new ConditionData();
                List<ConditionParamValue> paramList = new List<ConditionParamValue>();
                conditionData.paramList = paramList;

                double currentPrice = 0;
                ConditionParamValue cpv = new ConditionParamValue();
                // An appointed trigger price becomes a price condition holding the trigger text
                // box value.
                if (SelectedPlaceOrderPriceTypeTrigger == PlaceOrderPriceType.AppointPrice)
                {
                    conditionData.condType = ConditionType.TriggerPrice;

                    cpv.type = ConditionParamType.Price;
                    cpv.value = TriggerPoEntityPrice.ToString();
                    currentPrice = double.Parse(TriggerPoEntityPrice);
                    paramList.Add(cpv);
                }
                else
                {
                    // Otherwise the trigger follows the market, with a slippage parameter signed
                    // by direction and a tick count, both from TriggerOffset. Example: nMinMove 2
                    // and exponent -1 give a tick of 0.2. A buy with last 3500 and offset 3 then
                    // targets 3500.6, and a sell targets 3499.4.
                    conditionData.condType = ConditionType.TriggerPriceBySlippage;
                    ConditionParamValue cpvTick = new ConditionParamValue();
                    cpvTick.type = ConditionParamType.Slippage;
                    if (direct == Direct.Buy)
                    {
                        cpvTick.value = TriggerPoEntity.TriggerOffset.ToString();
                    }
                    else
                    {
                        cpvTick.value = "-" + TriggerPoEntity.TriggerOffset.ToString();
                    }
                    paramList.Add(cpvTick);

                    cpv.type = ConditionParamType.Tick;
                    cpv.value = TriggerPoEntity.TriggerOffset.ToString();
                    paramList.Add(cpv);
                    ContractPropertyEntity pe = priceTickEntity.ContractProperty;
                    double priceTick = pe.ContractProperty.nMinMove * Math.Pow(10, pe.ContractProperty.nPriceExponent);
                    if (direct == Direct.Buy)
                    {
                        currentPrice = priceTickEntity.Tick.last + priceTick * TriggerPoEntity.TriggerOffset;
                    }
                    else
                    {
                        currentPrice = priceTickEntity.Tick.last - priceTick * TriggerPoEntity.TriggerOffset;
                    }
                }
                // greate records whether the trigger level lies above the last price; a level
                // equal to the last price gives false.
                conditionData.greate = currentPrice > priceTickEntity.Tick.last ? true : false;
                triggerConditions.Add(conditionData);
            }

            // Cover conditions come from the cover assistant only when the trigger assistant flag
            // is on; otherwise empty lists are sent.
            if (useTriggerAssistantSetting)
            {
                coverConditions = coverAssistantVM.GetConditions();
                coveraddtionConditions = coverAssistantVM.GetAddtionalConditions();
            }

            // The order source label tells assistant-backed trigger orders from plain ones.
            for (int i = 0; i < poList.Count; i++)
            {
                if (useTriggerAssistantSetting)
                {
                    poList[i].detail.orderSource = "模式";
                }
                else
                {
                    poList[i].detail.orderSource = "触发";
                }
            }

            // One batch call carries both the trigger and the cover condition sets; a failure only
            // shows a message.
            CppBllWrapper.CallResult result = DataManager.Instance.ModelTradingClr.PlaceTriggerOrderWithCoverStrategyBatch(poList,
                triggerConditions, TriggeraddtionConditions, coverConditions, coveraddtionConditions);
            if (result.errCode != 0)
            {
                ClientMessage.ShowMessage(string.Format("触发单失败: {0}", result.errMsg));
            }
            DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
        }

        /// <summary>
        /// 发模式单
        /// </summary>
        /// <param name="poList"></param>
        private void PlaceModeOrder(List<PlaceOrder> poList)
        {
            if (poList == null)
            {
                return;
            }

            List<CppBllWrapper.ConditionData> openConditions = new List<CppBllWrapper.ConditionData>();
            List<CppBllWrapper.ConditionData> OpenAddtioncConditions = new List<CppBllWrapper.ConditionData>();

            List<CppBllWrapper.ConditionData> coverConditions = new List<CppBllWrapper.ConditionData>();
            List<CppBllWrapper.ConditionData> coverAddtionConditions = new List<CppBllWrapper.ConditionData>();

            // Open and cover conditions are each taken from the mode settings only when that side
            // is enabled; a disabled side sends an empty list.
            if (TradeModeSettingVM.PoModeSetting.EnableOpenCondition)
            {
                openConditions = TradeModeSettingVM.GetOpenConditions();
                OpenAddtioncConditions = TradeModeSettingVM.GetOpenAddtionalConditions();
            }

            if (TradeModeSettingVM.PoModeSetting.EnableCoverCondition)
            {
                coverConditions = TradeModeSettingVM.GetCoverConditions();
                coverAddtionConditions = TradeModeSettingVM.GetCoverAddtionalConditions();
            }

            // Orders are labelled with the name of the selected mode.
            string orderSource = GetModeName(TradeModeSettingVM.SelectedMode);
            for (int i = 0; i < poList.Count; i++)
            {
                poList[i].detail.orderSource = orderSource;
            }

            // Mode orders use the same trigger batch call, with the open conditions in the trigger
            // slots.
            CppBllWrapper.CallResult result = DataManager.Instance.ModelTradingClr.PlaceTriggerOrderWithCoverStrategyBatch(poList,
                openConditions, OpenAddtioncConditions, coverConditions, coverAddtionConditions);

            if (result.errCode != 0)
            {
                ClientMessage.ShowMessage(string.Format("模式单失败: {0}", result.errMsg));
            }
            DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
        }

        /// <summary>
        /// 调仓
        /// </summary>
        /// <param name="poList"></param>
        private void PlaceAdjustOrder(List<PlaceOrder> poList)
        {
            if (poList == null)
            {
                return;
            }
            List<CppBllWrapper.ConditionData> conditions = new List<CppBllWrapper.ConditionData>();
            List<CppBllWrapper.ConditionData> addtionConditions = new List<CppBllWrapper.ConditionData>();

            // With adjustment conditions, the orders go through the conditional call using
            // coverTriggerVM's trigger conditions; otherwise they are adjusted directly. In either
            // branch a success asks the dialog to close.
            if (useAdjustSetting)
            {
                conditions = coverTriggerVM.GetTriggerConditions();
                addtionConditions = coverTriggerVM.GetTriggerAddtionalConditions();

                for (int i = 0; i < poList.Count; i++)
                {
                    if (useAdjustSetting)
                    {
                        poList[i].detail.orderSource = "触发";
                    }
                }

                CppBllWrapper.CallResult result = DataManager.Instance.ModelTradingClr.AdjustPositionSize(poList, conditions, addtionConditions);
                if (result.errCode == 0)
                {
                    // Closing is requested only on success, so a failed adjustment leaves the
                    // dialog open behind the error message.
                    OnClosingRequest(new DialogEventArgs(true));
                }
                else
                {
                    ClientMessage.ShowMessage(string.Format("调仓失败: {0}", result.errMsg));
                }
            }
            else
            {
                for (int i = 0; i < poList.Count; i++)
                {
                    if (useAdjustSetting)
                    {
                        poList[i].detail.orderSource = "普通";
                    }
                }

                CppBllWrapper.CallResult result = DataManager.Instance.ModelTradingClr.AdjustPositionSizeDirectly(poList);
                if (result.errCode == 0)
                {
                    OnClosingRequest(new DialogEventArgs(true));
                }
                else
                {
                    ClientMessage.ShowMessage(string.Format("调仓失败: {0}", result.errMsg));
                }
            }
            // Orders are recorded after either branch, success or not.
            DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
        }




        #region CmdExecute

        /// <summary>
        /// Validates, calculates, and then sends at once unless the confirm option is on. In that
        /// case the confirm window gets RspPlaceOrderList and this view model, and
        /// SendPlaceOrderCmd finishes the send.
        /// </summary>
        private void PlaceOrderCmdExecute(string direct)
        {
            if (!ValidatePlaceOrder())
            {
                return;
            }

            List<PlaceOrder> placeOrderList = CalcPlaceOrder(direct);

            if (!IsShowConfirmOrderDialog)
            {
                PlaceOrder(placeOrderList);
                return;
            }
            view.ShowWindows(ViewName.ConfirmPlaceOrder, RspPlaceOrderList, this);
        }

        /// <summary>
        /// Fills RspPlaceOrderList without validating or sending and opens the prompt window; an
        /// empty direction falls back to the draft's current direction.
        /// </summary>
        protected virtual void PromptPlaceOrderCmdExecute(string direct)
        {
            if(string.IsNullOrEmpty(direct))
            {
                direct = this.PoEntity.PO.detail.direct.ToString();
            }
            CalcPlaceOrder(direct);
            view.ShowWindows(ViewName.PlaceOrderPrompt, GlSysSettings.SysBaseSettings.SysTradeSettings.IsShowOrderPmt, PoEntity.PO.detail.direct);
        }

        /// <summary>
        /// Only rows checked in the confirm window are sent, and the window is hidden after the
        /// send call returns.
        /// </summary>
        protected virtual void SendPlaceOrderCmdExecute()
        {
            List<PlaceOrder> placeOrderList = new List<PlaceOrder>();
            foreach (PlaceOrderEntity poe in RspPlaceOrderList)
            {
                if (poe.IsChecked)
                {
                    placeOrderList.Add(poe.PO);
                }
            }
            PlaceOrder(placeOrderList);
            this.view.HideWindows(ViewName.ConfirmPlaceOrder);
        }

        /// <summary>
        /// The trigger flow mirrors PlaceOrderCmdExecute, with the direction taken from
        /// TriggerOrderDirect and the trigger dialog option deciding between sending and
        /// confirming.
        /// </summary>
        private void TriggerPlaceOrderCmdExecute()
        {
            string direct = triggerOrderDirect.ToString();

            if (!ValidatePlaceOrder())
            {
                return;
            }

            List<PlaceOrder> placeOrderList = CalcTriggerPlaceOrder(direct);

            if (!IsShowTriggerOrderDialog)
            {
                PlaceTriggerOrder(placeOrderList);
                return;
            }
            view.ShowWindows(ViewName.ConfirmTriggerPlaceOrder, RspPlaceOrderList, this);
        }

        /// <summary>
        /// Calculates the trigger orders for the prompt window without validating or sending them.
        /// </summary>
        protected void PromptTriggerPlaceOrderCmdExecute()
        {
            string direct = triggerOrderDirect.ToString();
            if (string.IsNullOrEmpty(direct))
            {
                direct = this.PoEntity.PO.detail.direct.ToString();
            }
            CalcTriggerPlaceOrder(direct);
            view.ShowWindows(ViewName.TriggerPlaceOrderPrompt, GlSysSettings.SysBaseSettings.SysTradeSettings.IsShowOrderPmt);
        }

        /// <summary>
        /// The direction comes from the mode settings' open direction, and IsShowModeOrderDialog
        /// decides between sending and confirming.
        /// </summary>
        private void ModePlaceOrderCmdExecute()
        {
            string direct = TradeModeSettingVM.PoModeSetting.OpenDirect.ToString();

            if (!ValidatePlaceOrder())
            {
                return;
            }

            List<PlaceOrder> placeOrderList = CalcModePlaceOrder(direct);

            if (!IsShowModeOrderDialog)
            {
                PlaceModeOrder(placeOrderList);
                return;
            }
            view.ShowWindows(ViewName.ConfirmModePlaceOrder, RspPlaceOrderList, this);
        }

        /// <summary>
        /// Calculates the mode orders for the prompt window, which is the same window the trigger
        /// prompt uses.
        /// </summary>
        protected void PromptModePlaceOrderCmdExecute()
        {
            string direct = TradeModeSettingVM.PoModeSetting.OpenDirect.ToString();
            if (string.IsNullOrEmpty(direct))
            {
                direct = this.PoEntity.PO.detail.direct.ToString();
            }
            CalcModePlaceOrder(direct);
            view.ShowWindows(ViewName.TriggerPlaceOrderPrompt, GlSysSettings.SysBaseSettings.SysTradeSettings.IsShowOrderPmt);
        }

        /// <summary>
        /// Sends the mode rows checked in the confirm window, then hides it.
        /// </summary>
        private void SendModePlaceOrderCmdExecute()
        {
            List<PlaceOrder> placeOrderList = new List<PlaceOrder>();
            foreach (PlaceOrderEntity poe in RspPlaceOrderList)
            {
                if (poe.IsChecked)
                {
                    placeOrderList.Add(poe.PO);
                }
            }
            PlaceModeOrder(placeOrderList);
            this.view.HideWindows(ViewName.ConfirmModePlaceOrder);
        }

        /// <summary>
        /// 复制下单的数据
        /// </summary>
        /// <param name="poe"></param>
        /// <param name="triggerPoe"></param>
        private void CopyToTriggerPOEntity(PlaceOrderEntity poe, PlaceOrderEntity triggerPoe)
        {
            // Only the contract code and aim type are carried over; price, direction and position
            // type stay the trigger draft's own.
            triggerPoe.PO.detail.codeId = poe.PO.detail.codeId;
            triggerPoe.PO.detail.aimType = poe.PO.detail.aimType;
        }

        /// <summary>
        /// 复制下单的数据
        /// </summary>
        /// <param name="poe"></param>
        /// <param name="triggerPoe"></param>
        private void CopyModePOEntity(PlaceOrderEntity poe, PlaceOrderEntity triggerPoe)
        {
            // Same copy as CopyToTriggerPOEntity, used by the mode flow.
            triggerPoe.PO.detail.codeId = poe.PO.detail.codeId;
            triggerPoe.PO.detail.aimType = poe.PO.detail.aimType;
        }

        /// <summary>
        /// Sends the trigger rows checked in the confirm window, then hides it.
        /// </summary>
        protected void SendTriggerPlaceOrderCmdExecute()
        {
            List<PlaceOrder> placeOrderList = new List<PlaceOrder>();
            foreach (PlaceOrderEntity poe in RspPlaceOrderList)
            {
                if (poe.IsChecked)
                {
                    placeOrderList.Add(poe.PO);
                }
            }
            PlaceTriggerOrder(placeOrderList);
            this.view.HideWindows(ViewName.ConfirmTriggerPlaceOrder);
        }

        private void ShowAccountTradeSettingsCmdExecute()
        {
            view.ShowWindows(ViewName.AccountUserDefMultiple, null);
        }

        private void UpDownOrderPriceCmdExecute(SpinEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // Switching to an appointed price first stops later ticks from overwriting the stepped
            // price.
            SelectedPlaceOrderPriceType = PlaceOrderPriceType.AppointPrice;
            UpDownOrderPrice(e.Direction == SpinDirection.Increase, ref poEntity);

            PoEntity = poEntity;

            // Recomputes the buy and sell display prices from the new detail price, because this
            // path applies the offset without display-price bases.
            ChangeOrderOffsetCmdExecute();
        }

        private void UpDownTriggerOrderPriceCmdExecute(SpinEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Same order as the immediate spin: appointed price first, then the step, then the
            // trigger offsets.
            SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.AppointPrice;
            UpDownOrderPrice(e.Direction == SpinDirection.Increase, ref triggerPoEntity);

            TriggerPoEntity = triggerPoEntity;

            ChangeTriggerOrderOffsetCmdExecute();
        }

        /// <summary>
        /// Uses the detail price as the base for both sides, so any side-specific bases are
        /// dropped.
        /// </summary>
        private void ChangeOrderOffsetCmdExecute()
        {
            CalcOffsetPrice(ref poEntity, CurrentCPEntity);
            PoEntity = poEntity;
        }

        /// <summary>
        /// Recomputes the trigger layers from the detail price; it is virtual so derived panels can
        /// change it.
        /// </summary>
        protected virtual void ChangeTriggerOrderOffsetCmdExecute()
        {
            CalcTriggerOffsetPrice(ref triggerPoEntity, CurrentCPEntity);
            TriggerPoEntity = triggerPoEntity;
        }

        private void SetPsTypeCmdExecute()
        {
            // Choosing a position type by hand turns automatic open/cover off first.
            IsAutoOpenCover = false;

            // A cover position type also clears the assistant flag and tells the view.
            if (PoEntity.PO.detail.psType == PositionType.Cover)
            {
                useAssistantSetting = false;
                view.ShowWindows(ViewName.None, "isAutoOpenCover", true);
            }
        }

        private void SetPsTrigggerTypeCmdExecute()
        {
            // Same handling as SetPsTypeCmdExecute, for the trigger draft and its assistant flag.
            IsTriggerAutoOpenCover = false;

            if (TriggerPoEntity.PO.detail.psType == PositionType.Cover)
            {
                useTriggerAssistantSetting = false;
                view.ShowWindows(ViewName.None, "isTriggerAutoOpenCover", true);
            }
        }

        private void AdjustPlaceOrderCmdExecute()
        {
            // Ratio from the adjustment inputs. Add uses AddOffset, Reduce negates ReduceOffset,
            // and other modes parse the AdjustOffset text, returning on null or unparsable text.
            // Example: Add 10 gives 0.1, Reduce 10 gives -0.1, and Lever with 1.5 stays 1.5.
            float ratio;
            List<PlaceOrder> placeOrderList = new List<PlaceOrder>();
            if (AdjustPositionParams.adjustModelType == AdjustModelType.Add)
            {
                ratio = AdjustPositionParams.AddOffset;
            }
            else if (AdjustPositionParams.adjustModelType == AdjustModelType.Reduce)
            {
                ratio = AdjustPositionParams.ReduceOffset * -1;
            }
            else
            {
                if (AdjustPositionParams.AdjustOffset == null)
                {
                    return;
                }
                if (!float.TryParse(AdjustPositionParams.AdjustOffset, out ratio))
                {
                    return;
                }
            }

            // A zero ratio would change nothing, so no orders are built.
            if (ratio.Equals(0))
            {
                return;
            }

            if (AdjustPositionParams.adjustModelType != AdjustModelType.Lever)
            {
                ratio = ratio / 100;
            }

            List<PositionSizeEntity> psList = DataManager.Instance.DataCenter.PsData.PositionList;
            // Positions are filtered to the selected accounts, and also to the current contract
            // when that adjustment type is chosen.
            List<AdjustParam> param = GetAdjustParams(AdjustPositionParams.adjustPositionType, psList);
            placeOrderList = PositionsToOrders(param, ratio, AdjustPositionParams.adjustModelType);

            // No orders means neither a dialog nor a send.
            if (placeOrderList != null && placeOrderList.Count > 0)
            {
                RspPlaceOrderList.Clear();
                foreach (PlaceOrder p in placeOrderList)
                {
                    // These rows are built without an assistant flag or a rule.
                    RspPlaceOrderList.Add(new PlaceOrderEntity(p));
                }

                if (!IsShowAdjustOrderDialog)
                {
                    PlaceAdjustOrder(placeOrderList);
                    return;
                }
                view.ShowWindows(ViewName.ConfirmAdjustPosition, RspPlaceOrderList, this);
            }
        }

        private void SendAdjustPlaceOrderCmdExecute()
        {
            // Sends the adjustment rows checked in the confirm window, then hides it.
            List<PlaceOrder> placeOrderList = new List<PlaceOrder>();
            foreach (PlaceOrderEntity poe in RspPlaceOrderList)
            {
                if (poe.IsChecked)
                {
                    placeOrderList.Add(poe.PO);
                }
            }
            PlaceAdjustOrder(placeOrderList);
            view.HideWindows(ViewName.ConfirmAdjustPosition);
        }

        private void CheckTradeAccountCmdExecute()
        {
            // Rebuilds the selection from the check marks first, then tells the linked windows.
            GetTradeAccount();
            SendSelectedTradeAccouts();
        }

        private void GetTradeAccount()
        {
            lock (tradeAccList)
            {
                // Rebuilds selectedTradeAccounts from the check marks under the list lock. The
                // summary shows a prompt for none, the trade id for one, and the multi-account
                // text with the count otherwise, for example 3.
                int count = 0;
                string tradeId = string.Empty;
                selectedTradeAccounts.Clear();
                foreach (TradeAccountEntity ti in TradeAccList)
                {
                    if (ti.IsChecked)
                    {
                        selectedTradeAccounts.Add(ti.TradeAccount);
                        tradeId = ti.TradeAccount.tradeId;
                        count++;
                    }
                }
                SelectedTradeInfo = count == 0 ? "请选取账户" : count > 1 ? string.Format("多账户 ({0})", count.ToString()) : string.Format("账户：{0}", tradeId);
            }
        }

        private void SendSelectedTradeAccouts()
        {
            // Matches each selected id to its entity in the list, in selection order, and sends
            // them to the linked windows as an account message.
            List<TradeAccountEntity> tradeAccountinfolist = new List<TradeAccountEntity>();
            lock (tradeAccList)
            {
                foreach (TradeAccountID tradeAccountId in selectedTradeAccounts)
                {
                    for (int i = 0; i < this.TradeAccList.Count; i++)
                    {
                        if (this.TradeAccList[i].TradeAccount.Equals(tradeAccountId))
                        {
                            tradeAccountinfolist.Add(this.TradeAccList[i]);
                        }
                    }
                }
            }
            // The message from GetGangedMsg is filled with the accounts and marked as an account
            // message before it is sent.
            GangedMsg gangedMsg = GetGangedMsg();
            gangedMsg.TradeAccounts = tradeAccountinfolist;
            gangedMsg.GangedType = GangedType.TradeAccount;
            this.SendGangedMsg(gangedMsg);
        }

        private void TradeSettingCmdExecute()
        {
            view.ShowWindows(ViewName.TradeCancleSettings, null);
        }

        private void SetTriggerOrderDirectCmdExecute()
        {
        }

        /// <summary>
        /// Applies the chosen type once. Both selectors switch to an appointed price so ticks stop
        /// updating them, then both drafts take the market price of the chosen type. An unparsable
        /// name leaves the enum default.
        /// </summary>
        private void SelectPlaceOrderPriceCmdExecute(string priceType)
        {
            if (string.IsNullOrEmpty(priceType))
            {
                return;
            }
            PlaceOrderPriceType placeOrderPriceType;
            Enum.TryParse(priceType, out placeOrderPriceType);
            SelectedPlaceOrderPriceType = PlaceOrderPriceType.AppointPrice;
            SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.AppointPrice;
            SetPlaceOrderPrice(placeOrderPriceType, placeOrderPriceType);
        }

        /// <summary>
        /// Prices both drafts from the current tick with their own types, then applies the offsets
        /// on display-price bases.
        /// </summary>
        protected void SetPlaceOrderPrice(PlaceOrderPriceType poPriceType, PlaceOrderPriceType triggerPoPriceType)
        {
            SetGangedPlaceOrderPrice(ref poEntity, poPriceType, CurrentTickEntity);
            this.PoEntity = poEntity;
            SetGangedPlaceOrderPrice(ref triggerPoEntity, triggerPoPriceType, CurrentTickEntity);
            TriggerPoEntity = triggerPoEntity;
            //计算浮动点位
            CalcOffsetPrice();
        }

        /// <summary>
        /// The offsets build on the display prices, so side-specific bases from resting or opponent
        /// prices are kept.
        /// </summary>
        private void CalcOffsetPrice()
        {
            //计算浮动点位
            CalcOffsetPrice(ref poEntity, CurrentCPEntity, true);
            this.PoEntity = poEntity;

            CalcTriggerOffsetPrice(ref triggerPoEntity, CurrentCPEntity, true);
            TriggerPoEntity = triggerPoEntity;
        }
        #endregion

        #region 账户数据改变事件
        void TradeAccountData_TradeAccountDataChanged(object sender, TradeAccountArgs e)
        {
            // Posted to the UI thread because the account collection is bound to the view.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                lock (tradeAccList)
                {
                    bool isExist = false;
                    // A checked clone is what enters the list, so a new or updated account starts
                    // selected.
                    TradeAccountEntity sti = (TradeAccountEntity)e.TradeAccountEntity.Clone();
                    sti.IsChecked = true;
                    for (int i = 0; i < TradeAccList.Count; i++)
                    {
                        if (TradeAccList[i].TradeAccount.Equals(e.TradeAccountEntity.TradeAccount))
                        {
                            isExist = true;
                            // An Add for a known account replaces it in place; any other action
                            // removes it.
                            if (e.Action == DataCollectionChangedAction.Add)
                            {
                                TradeAccList[i] = sti;
                                break;
                            }
                            else
                            {
                                TradeAccList.Remove(TradeAccList[i]);
                                break;
                            }
                        }
                    }

                    // An account not found in the list is appended.
                    if (!isExist)
                    {
                        TradeAccList.Add(sti);
                    }

                    // On deletion the account also leaves the selection, and the summary text is
                    // rebuilt.
                    if (e.Action == DataCollectionChangedAction.Del)
                    {
                        for (int i = 0; i < selectedTradeAccounts.Count; i++)
                        {
                            if (selectedTradeAccounts[i].Equals(e.TradeAccountEntity.TradeAccount))
                            {
                                selectedTradeAccounts.Remove(selectedTradeAccounts[i]);
                            }
                        }

                        GetTradeAccount();
                    }
                }
            }));
        }

        private void LoadTradeAccInfoData(ObservableCollection<TradeAccountEntity> tradeAccountInfos)
        {
            ICollectionView iv = CollectionViewSource.GetDefaultView(this.tradeAccList);
            iv.GroupDescriptions.Clear();///清空之前的分组，以免分组堆叠，
            iv.GroupDescriptions.Add(new PropertyGroupDescription("TradeAccount.tradeId"));//对原始View进行分组
            for (int i = 0; i < iv.Groups.Count; i++)//遍历所有的分组
            {
                if (iv.Groups[i] is CollectionViewGroup)//获取分组
                {
                    CollectionViewGroup cvg = (CollectionViewGroup)iv.Groups[i];
                    bool single = cvg.Items.Count > 1 ? true : false;//查看分组包含的数据条数
                    List<TradeAccountInfo> list = cvg.Items.Cast<TradeAccountInfo>().ToList();///遍历该组得到所有数据
                    foreach (TradeAccountEntity x in this.tradeAccList)
                    {
                        x.IsSingle = single;
                    }
                }
            }
        }
        #endregion

        #region 行情数据改变事件
        /// <summary>
        /// 深度行情数据改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MarketDataDeepLevelData_DataDeepLevelDataChanged(object sender, DataDeepLevelDataArgs e)
        {
            // With no application object there is no dispatcher to post to, so the tick is
            // dropped.
            if (Application.Current == null)
            {
                return;
            }

            // Posts to the UI thread so that the bound properties change there.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Ticks are ignored until a contract has been selected.
                if (string.IsNullOrEmpty(poEntity.PO.detail.codeId.code))
                {
                    return;
                }
                // Only the first tick matching the immediate draft's code is used, and the trigger
                // draft is updated from that same tick.
                foreach (TickDeepLevelEntity entity in e.TickEntitys)
                {
                    CodeID codeId = entity.Tick.codeId;
                    if (codeId.code.Equals(poEntity.PO.detail.codeId.code))
                    {
                        CurrentTickEntity = entity;
                        UpdatePlaceOrderWhenMarketDataChanged();
                        break;
                    }
                }
            }));
        }

        /// <summary>
        /// 行情刷新时更新量价面板
        /// </summary>
        private void UpdatePlaceOrderWhenMarketDataChanged()
        {
            // An appointed price is left alone so manual prices survive ticks. Other types are
            // repriced and get their offsets on display-price bases.
            if (this.SelectedPlaceOrderPriceType != PlaceOrderPriceType.AppointPrice)
            {
                SetGangedPlaceOrderPrice(ref poEntity, SelectedPlaceOrderPriceType, CurrentTickEntity);
                CalcOffsetPrice(ref poEntity, CurrentCPEntity, true);
                this.PoEntity = poEntity;
            }

            if (this.SelectedPlaceOrderPriceTypeTrigger != PlaceOrderPriceType.AppointPrice)
            {
                SetGangedPlaceOrderPrice(ref triggerPoEntity, SelectedPlaceOrderPriceTypeTrigger, CurrentTickEntity);
                CalcTriggerOffsetPrice(ref triggerPoEntity, CurrentCPEntity, true);
                TriggerPoEntity = triggerPoEntity;
            }
        }
        #endregion

        /// <summary>
        /// 调仓
        /// </summary>
        private void AdjustPosition()
        {
            // Builds adjustment orders from positions, then sends them or opens the confirm
            // window, in the same steps as AdjustPlaceOrderCmdExecute.
            float ratio;
            List<PlaceOrder> placeOrderList = new List<PlaceOrder>();
            List<PositionSizeEntity> psList = new List<PositionSizeEntity>();

            if (AdjustPositionParams.adjustModelType == AdjustModelType.Add)
            {
                ratio = AdjustPositionParams.AddOffset;
            }
            else if (AdjustPositionParams.adjustModelType == AdjustModelType.Reduce)
            {
                ratio = (AdjustPositionParams.AddOffset) * -1;
            }
            else
            {
                if (AdjustPositionParams.AdjustOffset == null)
                {
                    return;
                }
                if (!float.TryParse(AdjustPositionParams.AdjustOffset, out ratio))
                {
                    return;
                }
            }

            if (ratio.Equals(0))
            {
                return;
            }

            if (AdjustPositionParams.adjustModelType != AdjustModelType.Lever)
            {
                ratio = ratio / 100;
            }

            psList = DataManager.Instance.DataCenter.PsData.PositionList;
            List<AdjustParam> param = GetAdjustParams(AdjustPositionParams.adjustPositionType, psList);
            placeOrderList = PositionsToOrders(param, ratio, AdjustPositionParams.adjustModelType);

            if (placeOrderList != null && placeOrderList.Count > 0)
            {
                RspPlaceOrderList.Clear();
                foreach (PlaceOrder p in placeOrderList)
                {
                    RspPlaceOrderList.Add(new PlaceOrderEntity(p));
                }

                if (!IsShowAdjustOrderDialog)
                {
                    PlaceAdjustOrder(placeOrderList);
                    return;
                }
                view.ShowWindows(ViewName.ConfirmAdjustPosition, RspPlaceOrderList, this);
            }
        }


        /// <summary>
        /// Lever mode asks for orders by leverage, and every other mode asks by ratio; each order
        /// then gets its own client flag.
        /// </summary>
        private List<PlaceOrder> PositionsToOrders(List<AdjustParam> param, float ratio, AdjustModelType adjustModelType)
        {
            List<PlaceOrder> placeOrderList = new List<PlaceOrder>();

            if (adjustModelType == AdjustModelType.Lever)
            {
                placeOrderList = DataManager.Instance.AdjustPositionClr.PositionToOrderByLever(param, ratio);
            }
            else
            {
                placeOrderList = DataManager.Instance.AdjustPositionClr.PositionsToOrdersByRatio(param, ratio);
            }

            foreach (PlaceOrder p in placeOrderList)
            {
                p.clientOrderFlag = Guid.NewGuid().ToString();
            }

            return placeOrderList;
        }

        /// <summary>
        /// 获取调仓参数
        /// </summary>
        /// <param name="adjustPositionType">调整模式： 当前商品 ，全部商品</param>
        /// <param name="psList">持仓数据集合</param>
        /// <returns>返回调仓参数集合</returns>
        private List<AdjustParam> GetAdjustParams(AdjustPositionType adjustPositionType, IEnumerable<PositionSizeEntity> psList)
        {
            // A position with both long and short holdings gives two parameters; for example long
            // 5 and short 2 give a buy entry of 5 and a sell entry of 2. Empty sides are skipped.
            List<AdjustParam> param = new List<AdjustParam>();
            AdjustParam p = null;

            List<AdjustParam> tempParam = new List<AdjustParam>();
            // With no position list, an empty parameter list is returned.
            if (psList == null)
            {
                return param;
            }
            foreach (PositionSizeEntity ps in psList)
            {
                if (ps.PositionSizeInfo.Long.total > 0)
                {
                    p = new AdjustParam()
                    {
                        tradeAccId = ps.PositionSizeInfo.tradeAcc,
                        codeId = ps.PositionSizeInfo.codeId,
                        direct = Direct.Buy,
                        postionSize = ps.PositionSizeInfo.Long.total
                    };
                    tempParam.Add(p);
                }

                if (ps.PositionSizeInfo.Short.total > 0)
                {
                    p = new AdjustParam()
                    {
                        tradeAccId = ps.PositionSizeInfo.tradeAcc,
                        codeId = ps.PositionSizeInfo.codeId,
                        direct = Direct.Sell,
                        postionSize = ps.PositionSizeInfo.Short.total
                    };
                    tempParam.Add(p);
                }
            }

            param =new List<AdjustParam>();
            // The Current type keeps only entries for the current contract's code; both branches
            // then keep entries whose account is selected.
            if (adjustPositionType == AdjustPositionType.Current)
            {
                List<AdjustParam> tempParam2 =new List<AdjustParam>();
                foreach (AdjustParam adjustParam in tempParam)
                {
                    CodeID codeId = adjustParam.codeId;
                    if (codeId.code.Equals(this.CurrentCPEntity.ContractProperty.codeId.code))
                    {
                        tempParam2.Add(adjustParam);
                    }
                }

                foreach (AdjustParam adjustParam in tempParam2)
                {
                    // An entry is added once for each selected account it matches.
                    foreach (TradeAccountID c in selectedTradeAccounts)
                    {
                        if (adjustParam.tradeAccId.Equals(c))
                        {
                            param.Add(adjustParam);
                        }
                    }
                }
            }
            else
            {
                foreach (AdjustParam adjustParam in tempParam)
                {
                    foreach (TradeAccountID c in selectedTradeAccounts)
                    {
                        if (adjustParam.tradeAccId.Equals(c))
                        {
                            param.Add(adjustParam);
                        }
                    }
                }
            }
            return param;
        }

        /// <summary>
        /// 读取模式名称
        /// </summary>
        /// <param name="modeSettingIDs"></param>
        /// <returns></returns>
        private string GetModeName(ModeSettingIDs modeSettingIDs)
        {
            // Unknown modes fall back to the first mode's name.
            string modeName = "模式1";
            switch (modeSettingIDs)
            {
                case ModeSettingIDs.Mode1:
                    {
                        modeName = "模式1";
                        break;
                    }
                case ModeSettingIDs.Mode2:
                    {
                        modeName = "模式2";
                        break;
                    }
                case ModeSettingIDs.Mode3:
                    {
                        modeName = "模式3";
                        break;
                    }
                case ModeSettingIDs.Mode4:
                    {
                        modeName = "模式4";
                        break;
                    }
                case ModeSettingIDs.Mode5:
                    {
                        modeName = "模式5";
                        break;
                    }
                case ModeSettingIDs.Mode6:
                    {
                        modeName = "模式6";
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return modeName;
        }

        /// <summary>
        /// Returns a new rule, so the stored rule keeps its raw value. A Margin value is read as a
        /// percent, so 20 becomes 0.2, while other types pass through unchanged.
        /// </summary>
        private PlaceOrderRule TransPlaceOrderRule(PlaceOrderRule placeOrderRule)
        {
            PlaceOrderRule po = new PlaceOrderRule();
            po.type = placeOrderRule.type;
            if (placeOrderRule.type == PlaceOrderRuleType.Margin)
            {
                po.value = placeOrderRule.value / 100;
            }
            else
            {
                po.value = placeOrderRule.value;
            }
            return po;
        }
    }
}
