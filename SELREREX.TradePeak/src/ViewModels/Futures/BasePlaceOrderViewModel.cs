/*
 * Drives a futures order-entry panel that keeps two order drafts, an immediate order and a
 * conditional (trigger) order, priced from the selected contract's latest tick. Account and
 * contract selections arrive through ganged messages or at construction. SetContractCode seeds
 * both drafts from the last price, and tick events re-price any draft whose price type is not
 * AppointPrice. Buy and sell display prices are the base price shifted by a configured number of
 * price ticks. The order commands validate the selection and split the draft across accounts with
 * MultiOrderCal. They then either send at once or fill RspPlaceOrderList for a confirmation
 * window, whose send command submits the checked rows.
 */
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using FutureBiz = CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using Xceed.Wpf.Toolkit;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// Derived views can override SetIsShowConfirmOrderDialog, PromptPlaceOrderCmdExecute,
    /// SendPlaceOrderCmdExecute, ChangeTriggerOrderOffsetCmdExecute and CalcTriggerOffsetPrice. The
    /// last two can be reached from the constructor through InitLoadData, so an override may run
    /// before the derived constructor body.
    /// </summary>
    public class BasePlaceOrderViewModel : BaseGangedViewModel
    {
        #region 变量
        /// <summary>
        /// Window service set in the constructor; every command that opens or closes a
        /// confirmation, prompt or settings window goes through it.
        /// </summary>
        private IWindowView view;

        //下单回报
        private List<PlaceOrderEntity> rspPlaceOrderList;

        //指令下单参数
        private MonitorParamSetting poMonitorParams;

        //选取交易账户列表
        protected List<TradeAccountID> selectedTradeAccounts = new List<TradeAccountID>();

        //下单参数保存文件
        private string PoMonitorParamsFile = SystemConfig.TBUserSettingsFile + "\\PoMonitorParams.XML";

        //报单基本信息
        private PlaceOrderEntity poEntity = new PlaceOrderEntity
        {
            PO =
            {
                detail =
                {
                    orderPriceType = OrderPriceType.Price,
                    orderSource = "立即单",
                    offset = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.Offset,
                }
            }
        };

        //条件单基本信息
        private PlaceOrderEntity triggerPoEntity = new PlaceOrderEntity
        {
            PO =
            {
                detail =
                {
                    orderPriceType = OrderPriceType.Price,
                    orderSource = "触发单",
                    offset = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.Offset,
                }
            }
        };

        //当前报单规则
        private PlaceOrderRule currentPlaceOrderRule = new PlaceOrderRule { type = PlaceOrderRuleType.Assign, value = 1 };
        //报单规则类型
        private PlaceOrderRuleType selectedPlaceOrderRuleType = PlaceOrderRuleType.Assign;
        //报单规则类型值
        private double selectedplaceOrderRuleValue = 1;

        //下单价格类型
        private PlaceOrderPriceType selectedPlaceOrderPriceType;
        //条件单下单价格类型
        private PlaceOrderPriceType selectedPlaceOrderPriceTypeTrigger;

        /// <summary>
        /// 行情点击序列数据
        /// </summary>
        private TickDeepLevelEntity currentTickEntity;
        //当前合约属性实体
        private ContractPropertyEntity currentCPEntity;
        //当前合约CODE信息
        private CodeID currentCodeId;

        //条件单下单价格
        private string triggerPoEntityPrice = string.Empty;
        //下单价格
        private string poEntityPrice = string.Empty;

        //是否解锁合约信息
        private bool unlockContractProperty = true;
        //是否允许报单规则设置
        private bool enablePlaceOrderRuleSetting = false;
        //下单价格类型面板是否显示
        private bool poPriceVisible = true;
        //条件单下单价格类型面板是否显示
        private bool triggerPoPriceVisible = true;
        //报单数量是否至少需要一手
        private bool atLeastOneLot = false;
        //反手平仓
        private bool backhandCover = false;
        //自动开平
        private bool isAutoOpenCover = false;
        //一键下单
        private bool useOneKeyPlaceOrder = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.KeyBoardSettings.UseOneKeyPlaceOrder;
        //下单确认对话框
        private bool isShowConfirmOrderDialog = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsShowConfirmOrder;

        //使用智能助手设置下单
        private bool useAssistantSetting = false;
        //智能助手设置面板是否显示
        private bool showAssistantSetting = false;

        //条件单触发开平是否启动
        private bool triggerOffsetEnable = false;
        #endregion

        #region 属性
        /// <summary>
        /// 下单实体
        /// </summary>
        public PlaceOrderEntity PoEntity
        {
            get { return poEntity; }
            // The setter raises PoEntity even when given the same instance. The class relies on
            // this: it writes PoEntity = poEntity after changing the draft in place so that
            // bindings re-read its fields.
            set
            {
                poEntity = value;
                RaisePropertyChanged("PoEntity");
            }
        }

        /// <summary>
        /// 触发下单实体
        /// </summary>
        public PlaceOrderEntity TriggerPoEntity
        {
            get { return triggerPoEntity; }
            set
            {
                // Same re-announce pattern as PoEntity: TriggerPoEntity = triggerPoEntity after
                // in-place changes refreshes the bindings.
                triggerPoEntity = value;
                RaisePropertyChanged("TriggerPoEntity");
            }
        }

        /// <summary>
        /// 下单回报显示用集合（UI绑定）
        /// </summary>
        public List<PlaceOrderEntity> RspPlaceOrderList
        {
            get
            {
                // Created empty on first read, so CalcPlaceOrder and CalcTriggerPlaceOrder can
                // Clear and Add on it without a null check; both rebuild it in place rather than
                // replacing it.
                return rspPlaceOrderList ?? (rspPlaceOrderList = new List<PlaceOrderEntity>());
            }
            set
            {
                rspPlaceOrderList = value;
                RaisePropertyChanged("RspPlaceOrderList");
            }
        }

        /// <summary>
        /// 指令下单（下单方式为指令下单时使用）
        /// </summary>
        public MonitorParamSetting PoMonitorParams
        {
            // Created with default values on first read. LoadSettings replaces it only when the
            // XML file yields an object, so a missing or unreadable file leaves these defaults.
            get { return poMonitorParams ?? (poMonitorParams = new MonitorParamSetting()); }
            set
            {
                poMonitorParams = value;
                RaisePropertyChanged("PoMonitorParams");
            }
        }

        public FutureBiz.PlaceOrderRuleType SelectedPlaceOrderRuleType
        {
            get
            {
                return selectedPlaceOrderRuleType;
            }
            set
            {
                selectedPlaceOrderRuleType = value;
                RaisePropertyChanged("SelectedPlaceOrderRuleType");
                // Mirrors the choice into currentPlaceOrderRule. Validation and the order
                // calculations read that rule, not this backing field.
                currentPlaceOrderRule.type = selectedPlaceOrderRuleType;
                // Only Proportion, Intercloser and Capital enable the value editor. Assign,
                // ClearPoint and every other type disable it.
                switch (value)
                {
                    case FutureBiz.PlaceOrderRuleType.Proportion:
                    case FutureBiz.PlaceOrderRuleType.Intercloser:
                    case FutureBiz.PlaceOrderRuleType.Capital:
                        EnablePlaceOrderRuleSetting = true;
                        break;
                    default:
                        EnablePlaceOrderRuleSetting = false;
                        break;
                }
            }
        }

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
                // Kept in step with currentPlaceOrderRule so ValidatePlaceOrder sees the value.
                // For ClearPoint the value is later divided by 100 in TransPlaceOrderRule.
                currentPlaceOrderRule.value = value;
            }
        }

        public PlaceOrderPriceType SelectedPlaceOrderPriceType
        {
            get
            {
                //下单价格类型显示面板可见性
                PoPriceVisible = (selectedPlaceOrderPriceType == PlaceOrderPriceType.AppointPrice);
                // Reading this property recomputes PoPriceVisible and raises its change
                // notification on every read, so the manual price box follows the type each time a
                // binding reads it.
                return selectedPlaceOrderPriceType;
            }
            set
            {
                selectedPlaceOrderPriceType = value;
                RaisePropertyChanged("SelectedPlaceOrderPriceType");
                // Only MarketPrice maps to OrderPriceType.MarketPrice. Every other choice,
                // including last, bid or ask price, is sent as OrderPriceType.Price at the
                // computed price.
                PoEntity.PO.detail.orderPriceType = selectedPlaceOrderPriceType == PlaceOrderPriceType.MarketPrice ? OrderPriceType.MarketPrice : OrderPriceType.Price;
            }
        }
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
                // Same mapping as the immediate draft. Trigger offset editing is then enabled only
                // for the book-derived types, and switching it off runs the TriggerOffsetEnable
                // setter, which recomputes the trigger prices.
                TriggerPoEntity.PO.detail.orderPriceType = selectedPlaceOrderPriceTypeTrigger == PlaceOrderPriceType.MarketPrice ? OrderPriceType.MarketPrice : OrderPriceType.Price;

                //下单价格类型显示面板可见性
                TriggerPoPriceVisible = (value == PlaceOrderPriceType.AppointPrice);

                //条件单是择时方式下单情况下的开平是否启动
                TriggerOffsetEnable = (value != PlaceOrderPriceType.AppointPrice && value != PlaceOrderPriceType.MarketPrice);
            }
        }

        public TickDeepLevelEntity CurrentTickEntity
        {
            get { return currentTickEntity; }
            set
            {
                // Holds the tick that prices both drafts. SetContractCode sets it to null when no
                // tick exists for the code, and TriggerPlaceOrderCmdExecute checks for that case.
                currentTickEntity = value;
                RaisePropertyChanged("CurrentTickEntity");
            }
        }
        public ContractPropertyEntity CurrentCPEntity
        {
            get
            {
                // Never returns null: an empty entity is made on first read, so SetContractCode
                // and the offset helpers can read PriceTick before any contract entity is set.
                return currentCPEntity ?? (currentCPEntity = new ContractPropertyEntity());
            }
            set
            {
                currentCPEntity = value;
                RaisePropertyChanged("CurrentCPEntity");

                // An entity without a contract code is stored and announced, but the drafts are
                // not re-priced.
                if (currentCPEntity == null || currentCPEntity.ContractProperty == null || string.IsNullOrEmpty(currentCPEntity.ContractProperty.codeId.code))
                {
                    return;
                }

                //设置显示的价格
                SetContractCode(currentCPEntity.ContractProperty.codeId);
            }
        }
        public CodeID CurrentCodeId
        {
            get
            {
                return currentCodeId;
            }
            set
            {
                currentCodeId = value;
                RaisePropertyChanged("CurrentCodeId");

                // Unlike CurrentCPEntity, this passes the code straight to SetContractCode, which
                // itself ignores an empty code. CurrentCPEntity is not changed here, so tick size
                // and rounding still come from that entity.
                SetContractCode(currentCodeId);
            }
        }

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
                double price;
                // TryParse leaves price at 0 when the text is not a number, so an empty box sets
                // the trigger price to 0. Parsing uses the current culture, as does string.Format
                // in SetPoEntityPrice, so the round trip matches.
                double.TryParse(value, out price);
                TriggerPoEntity.PO.detail.price = price;
            }
        }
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
                double price;
                // Same text-to-price rule for the immediate draft: "3500.4" gives 3500.4 and
                // unparsable text gives 0. SetPoEntityPrice updates the draft's price through this
                // setter.
                double.TryParse(value, out price);
                PoEntity.PO.detail.price = price;
            }
        }

        /// <summary>
        /// When false, ReceiveGangedMsg ignores contract messages, so the panel stays on its
        /// current contract while account messages still apply.
        /// </summary>
        public bool UnlockContractProperty
        {
            get { return unlockContractProperty; }
            set
            {
                unlockContractProperty = value;
                RaisePropertyChanged("UnlockContractProperty");
            }
        }

        /// <summary>
        /// Bound to the rule value editor; SelectedPlaceOrderRuleType switches it.
        /// </summary>
        public bool EnablePlaceOrderRuleSetting
        {
            get { return enablePlaceOrderRuleSetting; }
            set
            {
                enablePlaceOrderRuleSetting = value;
                RaisePropertyChanged("EnablePlaceOrderRuleSetting");
            }
        }

        public bool AtLeastOneLot
        {
            get { return atLeastOneLot; }
            set
            {
                atLeastOneLot = value;
                RaisePropertyChanged("AtLeastOneLot");
            }
        }

        public bool BackhandCover
        {
            get { return backhandCover; }
            set
            {
                backhandCover = value;
                RaisePropertyChanged("BackhandCover");
            }
        }

        public bool IsAutoOpenCover
        {
            get { return isAutoOpenCover; }
            set
            {
                isAutoOpenCover = value;
                RaisePropertyChanged("IsAutoOpenCover");
                // Turning the flag on sets the immediate draft's position type to Auto and
                // re-announces PoEntity. Turning it off leaves psType as it is. CalcPlaceOrder
                // also reads the flag to run CalcAutoOpenCover.
                if (isAutoOpenCover)
                {
                    poEntity.PO.detail.psType = PositionType.Auto;
                    PoEntity = poEntity;
                }
            }
        }

        public bool UseOneKeyPlaceOrder
        {
            get { return useOneKeyPlaceOrder; }
            set
            {
                useOneKeyPlaceOrder = value;
                RaisePropertyChanged("UseOneKeyPlaceOrder");

                // The shortcut help dialog appears only when the option is switched on through
                // this property. The initial value is read from settings straight into the field,
                // so it shows nothing.
                if (useOneKeyPlaceOrder)
                {
                    view.ShowWindows(ViewName.ConfirmDialog, "启动一键下单之后，您可以按0，1，2，3，4五个数字键进行快捷下单！\r\n\r\n1 - 按当前设定价买入；\r\n2 - 按叫买价买入；\r\n3 - 按当前设定价卖出；\r\n4 - 按叫卖价卖出");
                }
            }
        }

        public bool IsShowConfirmOrderDialog
        {
            get { return isShowConfirmOrderDialog; }
            set
            {
                isShowConfirmOrderDialog = value;
                RaisePropertyChanged("IsShowConfirmOrderDialog");
                // Hook for derived classes; the base does nothing. It is not called for the
                // initial value taken from settings.
                SetIsShowConfirmOrderDialog();
            }
        }
        protected virtual void SetIsShowConfirmOrderDialog() { }
        public bool UseAssistantSetting
        {
            get { return useAssistantSetting; }
            set
            {
                useAssistantSetting = value;
                RaisePropertyChanged("UseAssistantSetting");
                // Each toggle shows or hides the assistant panel and sets the enable flag on both
                // the bull and the bear monitor parameters, so either direction carries the same
                // state.
                ShowAssistantSetting = value;
                PoMonitorParams.BullMonitorParam.MonitorParam.enalbe = value;
                PoMonitorParams.BearMonitorParam.MonitorParam.enalbe = value;

                //报单规则，默认委托一手
                SelectedPlaceOrderRuleType = PlaceOrderRuleType.Assign;
                // Each toggle resets the quantity rule to Assign with one lot. The rule type
                // setter then also disables the rule value editor.
                SelectedPlaceOrderRuleValue = 1;
            }
        }

        public bool ShowAssistantSetting
        {
            get { return showAssistantSetting; }
            set
            {
                showAssistantSetting = value;
                RaisePropertyChanged("ShowAssistantSetting");
            }
        }

        public bool PoPriceVisible
        {
            get { return poPriceVisible; }
            set
            {
                poPriceVisible = value;
                RaisePropertyChanged("PoPriceVisible");
            }
        }

        public bool TriggerPoPriceVisible
        {
            get { return triggerPoPriceVisible; }
            set
            {
                triggerPoPriceVisible = value;
                RaisePropertyChanged("TriggerPoPriceVisible");
            }
        }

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

                // In this class the virtual call rebuilds the trigger and order display prices
                // from the draft's plain price rather than from its display prices.
                if (!value)
                {
                    //择时方式不启动开平时，需要将条件单的触发开平点数设置为0
                    ChangeTriggerOrderOffsetCmdExecute();
                }
            }
        }

        #region 命令
        //下单
        private RelayCommand<string> placeOrderCmd;
        /// <summary>
        /// 下单
        /// </summary>
        public RelayCommand<string> PlaceOrderCmd
        {
            get
            {
                // Each command is built on first read and cached. The string parameter is a Direct
                // name such as "Buy", parsed in CalcPlaceOrder.
                return placeOrderCmd ?? (placeOrderCmd = new RelayCommand<string>(PlaceOrderCmdExecute));
            }
        }

        //询价下单
        private RelayCommand<string> promptPlaceOrderCmd;
        /// <summary>
        /// 询价下单
        /// </summary>
        public RelayCommand<string> PromptPlaceOrderCmd
        {
            get
            {
                return promptPlaceOrderCmd ?? (promptPlaceOrderCmd = new RelayCommand<string>(PromptPlaceOrderCmdExecute));
            }
        }

        //报单确认里点发送下单
        private RelayCommand sendPlaceOrderCmd;
        /// <summary>
        /// 报单确认里点发送下单
        /// </summary>
        public RelayCommand SendPlaceOrderCmd
        {
            get
            {
                // Bound in the confirmation window opened by PlaceOrderCmdExecute; it sends only
                // the rows left checked.
                return sendPlaceOrderCmd ?? (sendPlaceOrderCmd = new RelayCommand(SendPlaceOrderCmdExecute));
            }
        }

        //触发下单
        private RelayCommand<string> triggerPlaceOrderCmd;
        /// <summary>
        /// 触发下单
        /// </summary>
        public RelayCommand<string> TriggerPlaceOrderCmd
        {
            get
            {
                // Trigger counterpart of PlaceOrderCmd, taking the same direction name.
                return triggerPlaceOrderCmd ?? (triggerPlaceOrderCmd = new RelayCommand<string>(TriggerPlaceOrderCmdExecute));
            }
        }

        //触发询价下单
        private RelayCommand<string> promptTriggerPlaceOrderCmd;
        /// <summary>
        /// 触发询价下单
        /// </summary>
        public RelayCommand<string> PromptTriggerPlaceOrderCmd
        {
            get
            {
                return promptTriggerPlaceOrderCmd ?? (promptTriggerPlaceOrderCmd = new RelayCommand<string>(PromptTriggerPlaceOrderCmdExecute));
            }
        }

        //触发下单确认里点发送下单
        private RelayCommand sendTriggerPlaceOrderCmd;
        /// <summary>
        /// 触发下单确认里点发送下单
        /// </summary>
        public RelayCommand SendTriggerPlaceOrderCmd
        {
            get
            {
                // Bound in the trigger confirmation window. It reads CurrentTickEntity, which
                // TriggerPlaceOrderCmdExecute checked before opening that window.
                return sendTriggerPlaceOrderCmd ?? (sendTriggerPlaceOrderCmd = new RelayCommand(SendTriggerPlaceOrderCmdExecute));
            }
        }

        //打开交易帐户优化配置
        private RelayCommand showAccountTradeSettingsCmd;
        /// <summary>
        /// 打开交易帐户优化配置
        /// </summary>
        public RelayCommand ShowAccountTradeSettingsCmd
        {
            get
            {
                return showAccountTradeSettingsCmd ?? (showAccountTradeSettingsCmd = new RelayCommand(ShowAccountTradeSettingsCmdExecute));
            }
        }

        //选择下单数量显示列表项数据
        private RelayCommand<string> selectPlaceOrderPriceCmd;
        /// <summary>
        /// 选择下单数量显示列表项数据
        /// </summary>
        public RelayCommand<string> SelectPlaceOrderPriceCmd
        {
            get
            {
                // The parameter is a PlaceOrderPriceType name. Both drafts are priced once from
                // the current tick and then held fixed.
                return selectPlaceOrderPriceCmd ?? (selectPlaceOrderPriceCmd = new RelayCommand<string>(SelectPlaceOrderPriceCmdExecute));
            }
        }

        //增减下单价格
        private RelayCommand<SpinEventArgs> upDownOrderPriceCmd;
        /// <summary>
        /// 增减下单价格
        /// </summary>
        public RelayCommand<SpinEventArgs> UpDownOrderPriceCmd
        {
            get
            {
                // Spinner event from the price box; each spin moves the immediate price by one
                // PriceTick.
                return upDownOrderPriceCmd ?? (upDownOrderPriceCmd = new RelayCommand<SpinEventArgs>(UpDownOrderPriceCmdExecute));
            }
        }

        //增减条件下单价格
        private RelayCommand<SpinEventArgs> upDownTriggerOrderPriceCmd;
        /// <summary>
        /// 增减条件下单价格
        /// </summary>
        public RelayCommand<SpinEventArgs> UpDownTriggerOrderPriceCmd
        {
            get
            {
                // Spinner event for the trigger price box; works like the immediate one.
                return upDownTriggerOrderPriceCmd ?? (upDownTriggerOrderPriceCmd = new RelayCommand<SpinEventArgs>(UpDownTriggerOrderPriceCmdExecute));
            }
        }

        //改变下单偏差量
        private RelayCommand changeOrderOffsetCmd;
        /// <summary>
        /// 改变下单偏差量
        /// </summary>
        public RelayCommand ChangeOrderOffsetCmd
        {
            get
            {
                // Recomputes the immediate draft's buy and sell prices from its plain price plus
                // the configured offset.
                return changeOrderOffsetCmd ?? (changeOrderOffsetCmd = new RelayCommand(ChangeOrderOffsetCmdExecute));
            }
        }

        //改变条件下单偏差量
        private RelayCommand changeTriggerOrderOffsetCmd;
        /// <summary>
        /// 改变条件下单偏差量
        /// </summary>
        public RelayCommand ChangeTriggerOrderOffsetCmd
        {
            get { return changeTriggerOrderOffsetCmd ?? (changeTriggerOrderOffsetCmd = new RelayCommand(ChangeTriggerOrderOffsetCmdExecute)); }
        }

        //选择自动开平
        private RelayCommand setPsTypeCmd;
        /// <summary>
        /// 选择自动开平
        /// </summary>
        public RelayCommand SetPsTypeCmd
        {
            get
            {
                return setPsTypeCmd ?? (setPsTypeCmd = new RelayCommand(SetPsTypeCmdExecute));
            }
        }

        //交易设置
        private RelayCommand tradeSettingCmd;
        /// <summary>
        /// 交易设置
        /// </summary>
        public RelayCommand TradeSettingCmd
        {
            get
            {
                return tradeSettingCmd ?? (tradeSettingCmd = new RelayCommand(TradeSettingCmdExecute));
            }
        }
        #endregion
        #endregion

        #region 公开方法
        /// <summary>
        /// The view is stored first, then the ganged selection and saved settings are loaded, and
        /// the data event handlers are attached last, after the drafts have been seeded.
        /// </summary>
        public BasePlaceOrderViewModel(IWindowView view)
        {
            this.view = view;
            InitLoadData();

            //业务逻辑监听
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged += new EventHandler<TradeAccountArgs>(TradeAccountData_TradeAccountDataChanged);
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged += new EventHandler<DataDeepLevelDataArgs>(MarketDataDeepLevelData_DataDeepLevelDataChanged);
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // Removing with a new delegate instance works because delegates compare equal by
            // target and method. Without Cleanup, the data center's events keep this view model
            // reachable.
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged -= new EventHandler<TradeAccountArgs>(TradeAccountData_TradeAccountDataChanged);
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged -= new EventHandler<DataDeepLevelDataArgs>(MarketDataDeepLevelData_DataDeepLevelDataChanged);
        }

        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            // Account messages always apply. Contract messages apply only while
            // UnlockContractProperty is true, which is the default.
            if (gangedMsg.GangedType == GangedType.TradeAccount)
            {
                //接收交易账户信息
                SetTradeAccounts(gangedMsg.TradeAccounts);
            }
            else if (gangedMsg.GangedType == GangedType.CodeID)
            {
                //解锁后再接收合约信息
                if (UnlockContractProperty)
                {
                    //接收合约信息
                    CurrentCodeId = gangedMsg.ContractCodeId;
                }
            }
        }

        //发送消息
        private void sendMsg()
        {
            // Nothing is broadcast until a contract property with a code has been set.
            if (currentCPEntity == null || currentCPEntity.ContractProperty == null || string.IsNullOrEmpty(currentCPEntity.ContractProperty.codeId.code))
            {
                return;
            }

            // Starts from GetGangedMsg, then overwrites the group ids, contract and message type
            // before sending.
            GangedMsg gangedMsg = GetGangedMsg();
            gangedMsg.GroupIds = GroupIds;
            gangedMsg.ContractCodeId = currentCPEntity.ContractProperty.codeId;
            gangedMsg.GangedType = GangedType.CodeID;
            SendGangedMsg(gangedMsg);
        }
        //根据codeid获取相应的合约信息
        private void SetContractCode(CodeID codeId)
        {
            // An empty code leaves both drafts and the monitor parameters untouched.
            if (string.IsNullOrEmpty(codeId.code))
            {
                return;
            }
            //设置默认价格
            double price = 0;

            // Only the immediate draft gets the code here. The trigger draft receives it from
            // CopyToTriggerPOEntity when a trigger order is calculated.
            poEntity.PO.detail.codeId = codeId;
            // Both the bull and the bear monitor parameter sets take their tick size from
            // CurrentCPEntity.
            PoMonitorParams.BullMonitorParam.MonitorParam.priceTick = CurrentCPEntity.PriceTick;
            PoMonitorParams.BearMonitorParam.MonitorParam.priceTick = CurrentCPEntity.PriceTick;

            CurrentTickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(codeId.code);
            // Without a tick for this code, price stays 0 and both drafts are priced at 0.
            if (CurrentTickEntity != null)
            {
                price = CurrentTickEntity.Tick.last;
            }
            // Both drafts are reset to the last price; for example, last 3500 gives both a base of
            // 3500. CalcOffsetPrice below then spreads the buy and sell display prices around it.
            PoEntity = SetPoEntityPrice(poEntity, price);

            TriggerPoEntity = SetPoEntityPrice(triggerPoEntity, price);

            CalcOffsetPrice();
        }
        //接收交易账户信息
        private void SetTradeAccounts(IEnumerable<TradeAccountEntity> tradeAccounts)
        {
            // A null list keeps the current selection; an empty list clears it.
            if (tradeAccounts == null)
            {
                return;
            }
            selectedTradeAccounts.Clear();
            bool exitsted = false;
            // Rebuilds the selection, keeping only the first occurrence of each account by Equals;
            // for example, A, B, A gives A, B.
            foreach (TradeAccountEntity taf in tradeAccounts)
            {
                exitsted = false;
                foreach (TradeAccountID t in selectedTradeAccounts)
                {
                    if (t.Equals(taf.TradeAccount))
                    {
                        exitsted = true;
                        break;
                    }
                }
                if (!exitsted)
                {
                    selectedTradeAccounts.Add(taf.TradeAccount);
                }
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 启动时的数据加载
        /// </summary>
        private void InitLoadData()
        {
            //加载数据
            LoadInitData();
            //加载配置
            LoadSettings();
        }
        //加载数据
        private void LoadInitData()
        {
            // With no ganged message, the panel starts with no accounts and no contract.
            GangedMsg gangedMsg = GetGangedMsg();
            if (gangedMsg == null)
            {
                return;
            }
            //账户列表
            SetTradeAccounts(gangedMsg.TradeAccounts);
            //合约
            SetContractCode(gangedMsg.ContractCodeId);
        }
        //加载配置
        private void LoadSettings()
        {
            //下单价格类型
            SelectedPlaceOrderPriceType = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.PlaceOrderPriceType;
            // The trigger type starts equal to the immediate one, and its setter may already call
            // the virtual ChangeTriggerOrderOffsetCmdExecute. LoadInitData ran first, so the
            // drafts were priced before these types were set; the types take effect on the next
            // tick.
            SelectedPlaceOrderPriceTypeTrigger = selectedPlaceOrderPriceType;

            // Reads the file that SaveUIParams writes to. A null result keeps the default
            // parameters.
            MonitorParamSetting monitorParamSetting = Serializer.XmlDeserializerFromFile<MonitorParamSetting>(this.PoMonitorParamsFile);
            if (monitorParamSetting != null)
            {
                PoMonitorParams = monitorParamSetting;
            }
        }

        /// <summary>
        /// 设置下单报价
        /// </summary>
        protected void SetGangedPlaceOrderPrice(ref PlaceOrderEntity poe, PlaceOrderPriceType placeOrderPriceType, TickDeepLevelEntity tickEntity)
        {
            // Without a tick, the draft keeps its current prices.
            if (tickEntity == null)
            {
                return;
            }

            //值类型，表示支持的下单价格类型
            bool isSuccess = true;
            //下单价格
            double orderPrice = 0;
            //大对象，前端需要显示两个价格
            bool isObject = false;
            PlaceOrderPriceType type = placeOrderPriceType;

            // Single-price types set orderPrice and go through SetPoEntityPrice. RestingPrice and
            // OpponentPrice write the buy and sell display prices directly. AppointPrice,
            // MarketPrice and any other type leave the draft as it is.
            switch (type)
            {
                //最新价
                case PlaceOrderPriceType.LastPrice:
                    orderPrice = tickEntity.Tick.last;
                    break;
                //挂单价
                case PlaceOrderPriceType.RestingPrice:
                    // Resting price quotes each side's own book level 0: buy at the bid, sell at
                    // the ask. For example, bid 3500 and ask 3501 give buy 3500 and sell 3501.
                    isObject = true;
                    poe.PlaceOrderDisplayPrice.BuyPrice = tickEntity.Tick.bidAsks[0].bid;
                    poe.PlaceOrderDisplayPrice.SellPrice = tickEntity.Tick.bidAsks[0].ask;
                    break;
                //对手价
                case PlaceOrderPriceType.OpponentPrice:
                    // Opponent price crosses to the other side: buy at the ask, sell at the bid.
                    // The same book gives buy 3501 and sell 3500.
                    isObject = true;
                    poe.PlaceOrderDisplayPrice.BuyPrice = tickEntity.Tick.bidAsks[0].ask;
                    poe.PlaceOrderDisplayPrice.SellPrice = tickEntity.Tick.bidAsks[0].bid;
                    break;
                //涨停价
                case PlaceOrderPriceType.UpperLimitPrice:
                    orderPrice = tickEntity.Tick.upperLimit;
                    break;
                //跌停价
                case PlaceOrderPriceType.LowerLimitPrice:
                    orderPrice = tickEntity.Tick.lowerLimit;
                    break;
                //卖一价
                case PlaceOrderPriceType.AskOnePrice:
                    orderPrice = tickEntity.Tick.bidAsks[0].ask;
                    break;
                //买一价
                case PlaceOrderPriceType.BidOnePrice:
                    orderPrice = tickEntity.Tick.bidAsks[0].bid;
                    break;
                //最高价
                case PlaceOrderPriceType.HighPrice:
                    orderPrice = tickEntity.Tick.high;
                    break;
                //最低价
                case PlaceOrderPriceType.LowPrice:
                    orderPrice = tickEntity.Tick.low;
                    break;
                default:
                    isSuccess = false;
                    break;
            }

            // Two-sided types return here. PO.detail.price is set later, when CalcPlaceOrder picks
            // the buy or the sell display price.
            if (!isSuccess || isObject)
            {
                return;
            }

            // The ref parameter is replaced by the clone that SetPoEntityPrice returns, so a
            // caller passing ref poEntity ends up with a new instance in the field.
            poe = SetPoEntityPrice(poe, orderPrice);
        }
        //获取PlaceOrderEntity
        protected PlaceOrderEntity SetPoEntityPrice(PlaceOrderEntity poe, double orderPrice)
        {
            // The returned clone carries the new price. The passed entity gets the display prices
            // below and, when it is one of the two draft fields, its price through the
            // PoEntityPrice or TriggerPoEntityPrice setter.
            PlaceOrderEntity entiy = poe.Clone() as PlaceOrderEntity;

            // Rounding to the contract's price exponent happens only once a contract code is
            // known.
            if (!string.IsNullOrEmpty(CurrentCPEntity.ContractProperty.codeId.code))
            {
                orderPrice = TickDeepLevelEntity.GetRound(orderPrice, (int)currentCPEntity.ContractProperty.nPriceExponent);
            }

            entiy.PO.detail.price = orderPrice;
            // Reference checks pick which price text box follows. Any other entity gets only the
            // clone and the display prices.
            if (ReferenceEquals(poe, poEntity))
            {
                PoEntityPrice = string.Format("{0}", orderPrice);
            }
            else if (ReferenceEquals(poe, triggerPoEntity))
            {
                TriggerPoEntityPrice = string.Format("{0}", orderPrice);
            }

            // All four display prices are set to the same value; the offset helpers spread them
            // apart afterwards.
            poe.PlaceOrderDisplayPrice.BuyPrice = orderPrice;
            poe.PlaceOrderDisplayPrice.SellPrice = orderPrice;

            poe.PlaceOrderDisplayPrice.TriggerBuyPrice = orderPrice;
            poe.PlaceOrderDisplayPrice.TriggerSellPrice = orderPrice;
            return entiy;
        }
        //按指定价格计算上下浮动价格
        private void UpDownOrderPrice(bool isIncrease, ref PlaceOrderEntity poe)
        {
            // Moves one tick from the plain price: with tick 0.2, 3500 becomes 3500.2 on increase
            // or 3499.8 on decrease, before rounding.
            double orderPrice = poe.PO.detail.price;
            if (isIncrease)
            {
                orderPrice += CurrentCPEntity.PriceTick;
            }
            else
            {
                orderPrice -= CurrentCPEntity.PriceTick;
            }
            // The returned clone is not kept. Because poe refers to the draft field itself, the
            // draft changes through its price setter and its display prices.
            SetPoEntityPrice(poe, orderPrice);
        }

        //计算偏移量
        private void CalcOffsetPrice(ref PlaceOrderEntity poe, ContractPropertyEntity cpe, bool useDisplayPrice = false)
        {
            if (poe == null || cpe == null)
            {
                return;
            }
            // The offset is re-read from global settings on each call, replacing any value stored
            // on the draft.
            poe.PO.detail.offset = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.Offset;
            //los偏移量
            double diff = poe.PO.detail.offset * cpe.PriceTick;

            // Example: offset 2 and PriceTick 0.2 give diff 0.4, so base 3500 yields buy 3500.4
            // and sell 3499.6. With useDisplayPrice, the diff is added to whatever the display
            // prices hold, so they must have just been reset.
            double buyPrice = 0, sellPrice = 0;
            if (useDisplayPrice)
            {
                buyPrice = poe.PlaceOrderDisplayPrice.BuyPrice;
                sellPrice = poe.PlaceOrderDisplayPrice.SellPrice;
            }
            else
            {
                buyPrice = sellPrice = poe.PO.detail.price;
            }

            poe.PlaceOrderDisplayPrice.BuyPrice = buyPrice + diff;
            poe.PlaceOrderDisplayPrice.SellPrice = sellPrice - diff;
        }
        protected virtual void CalcTriggerOffsetPrice(ref PlaceOrderEntity triggerPoe, ContractPropertyEntity cpe, bool useDisplayPrice = false)
        {
            if (triggerPoe == null || cpe == null)
            {
                return;
            }

            //获取对应的买价和卖价
            double buyPrice = 0, sellPrice = 0;
            if (useDisplayPrice)
            {
                buyPrice = triggerPoe.PlaceOrderDisplayPrice.BuyPrice;
                sellPrice = triggerPoe.PlaceOrderDisplayPrice.SellPrice;
            }
            else
            {
                buyPrice = sellPrice = triggerPoe.PO.detail.price;
            }
            //The Trigger offset  //触发开平
            triggerPoe.PO.detail.offset = SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.PlaceOrderSettings.Offset;
            // Two steps: the trigger prices are the base shifted by TriggerOffset ticks, and the
            // order prices are the trigger prices shifted further by the configured offset.
            double triggerOffsetPrice = triggerPoe.TriggerOffset * cpe.PriceTick;
            triggerPoe.PlaceOrderDisplayPrice.TriggerBuyPrice = buyPrice + triggerOffsetPrice;
            triggerPoe.PlaceOrderDisplayPrice.TriggerSellPrice = sellPrice - triggerOffsetPrice;

            //los偏移量
            double diff = triggerPoe.PO.detail.offset * cpe.PriceTick;
            // Example: base 3500, TriggerOffset 3, offset 2 and tick 0.2 give trigger buy 3500.6
            // and sell 3499.4, then order buy 3501.0 and sell 3499.0.
            triggerPoe.PlaceOrderDisplayPrice.BuyPrice = triggerPoe.PlaceOrderDisplayPrice.TriggerBuyPrice + diff;
            triggerPoe.PlaceOrderDisplayPrice.SellPrice = triggerPoe.PlaceOrderDisplayPrice.TriggerSellPrice - diff;
        }

        //下单前验证
        private bool ValidatePlaceOrder()
        {
            // Each failed check shows its own message, so both can appear for one click.
            bool isPass = true;
            if (selectedTradeAccounts.Count <= 0)
            {
                isPass = false;
                ClientMessage.ShowMessage(string.Format("{0}", "请先选取交易账户"));
            }

            if (currentPlaceOrderRule.type == PlaceOrderRuleType.Assign)
            {
                // Only the Assign rule is checked, and only for an exact zero quantity; the other
                // rule types pass with any value.
                if (currentPlaceOrderRule.value.Equals(0d))
                {
                    isPass = false;
                    ClientMessage.ShowMessage(string.Format("{0}", "下单数量不能为0手"));
                }
            }

            return isPass;
        }

        //计算下单头寸
        private List<PlaceOrder> CalcPlaceOrder(string direct)
        {
            Direct poDirect;
            // A direction string that does not parse leaves poDirect at the enum's default value.
            Enum.TryParse<Direct>(direct, out poDirect);
            PoEntity.PO.detail.direct = poDirect;
            // The order price is the buy or the sell display price, which already includes the
            // offset.
            PoEntity.PO.detail.price = poDirect == Direct.Buy ? PoEntity.PlaceOrderDisplayPrice.BuyPrice : PoEntity.PlaceOrderDisplayPrice.SellPrice;

            PoEntity.PoRule = TransPlaceOrderRule(currentPlaceOrderRule);

            // MultiOrderCal splits the draft across the selected accounts, using its own copy of
            // the rule.
            List<PlaceOrder> placeOrderList = DataManager.Instance.MultiPlaceOrder.MultiOrderCal(selectedTradeAccounts, PoEntity.PO.detail, TransPlaceOrderRule(currentPlaceOrderRule));

            if (IsAutoOpenCover)
            {
                // Auto open/cover adjusts the per-account orders after the split.
                placeOrderList = DataManager.Instance.MultiPlaceOrder.CalcAutoOpenCover(placeOrderList);
            }

            //显示的确认面板的值
            RspPlaceOrderList.Clear();
            foreach (PlaceOrder item in placeOrderList)
            {
                // Each confirmation row wraps one computed order and gets its own rule copy and
                // the assistant flag.
                RspPlaceOrderList.Add(new PlaceOrderEntity(item)
                {
                    UseAssistant = useAssistantSetting,
                    PoRule = TransPlaceOrderRule(currentPlaceOrderRule)
                });
            }

            // When the split yields no orders, the draft itself is shown so the window is not
            // empty. The returned list is still empty.
            if (RspPlaceOrderList.Count == 0)
            {
                RspPlaceOrderList.Add(PoEntity);
            }

            return placeOrderList;
        }
        //计算触发单下单头寸
        private List<PlaceOrder> CalcTriggerPlaceOrder(string direct)
        {
            Direct poDirect;
            Enum.TryParse<Direct>(direct, out poDirect);

            // Contract, aim type and position type come from the immediate draft, because
            // SetContractCode sets the code only on that draft.
            CopyToTriggerPOEntity(PoEntity, TriggerPoEntity);
            TriggerPoEntity.PO.detail.direct = poDirect;
            TriggerPoEntity.PO.detail.price = poDirect == Direct.Buy ? TriggerPoEntity.PlaceOrderDisplayPrice.BuyPrice : TriggerPoEntity.PlaceOrderDisplayPrice.SellPrice;

            // Writing the text back runs the price setter, which parses it and stores the same
            // price again, keeping the trigger price box in step.
            TriggerPoEntityPrice = string.Format("{0}", TriggerPoEntity.PO.detail.price);
            TriggerPoEntity.PoRule = TransPlaceOrderRule(currentPlaceOrderRule);

            List<PlaceOrder> placeOrderList = DataManager.Instance.MultiPlaceOrder.MultiOrderCal(selectedTradeAccounts, TriggerPoEntity.PO.detail, TransPlaceOrderRule(currentPlaceOrderRule));

            RspPlaceOrderList.Clear();
            foreach (PlaceOrder item in placeOrderList)
            {
                PlaceOrderEntity poe = new PlaceOrderEntity(item);
                // Rows take the trigger draft's display prices so the confirmation window can show
                // the trigger and order prices.
                poe.PlaceOrderDisplayPrice = TriggerPoEntity.PlaceOrderDisplayPrice;

                poe.UseAssistant = useAssistantSetting;
                poe.PoRule = TransPlaceOrderRule(currentPlaceOrderRule);
                RspPlaceOrderList.Add(poe);
            }
            // Same fallback as for immediate orders: the trigger draft is shown when the split is
            // empty.
            if (RspPlaceOrderList.Count == 0)
            {
                RspPlaceOrderList.Add(TriggerPoEntity);
            }

            return placeOrderList;
        }

        /// <summary>
        /// 保存界面参数
        /// </summary>
        public void SaveUIParams()
        {
            //指令量化params
            Serializer.XmlSerializerToFile<MonitorParamSetting>(PoMonitorParams, PoMonitorParamsFile);
        }
        //下单
        private void PlaceOrderCmdExecute(string direct)
        {
            if (!ValidatePlaceOrder())
            {
                return;
            }

            // Rebuilds RspPlaceOrderList and sets the draft's direction; the confirmation path
            // reads both later.
            List<PlaceOrder> poList = CalcPlaceOrder(direct);
            //直接下单
            if (!IsShowConfirmOrderDialog)
            {
                // Buy orders carry the bull monitor parameters and any other direction the bear
                // ones. Sent orders are also recorded in OrderData.
                MonitorParamEntity mpe = (PoEntity.PO.detail.direct == FutureBiz.Direct.Buy) ? PoMonitorParams.BullMonitorParam : PoMonitorParams.BearMonitorParam;
                DataManager.Instance.ChuringTool.PlaceOrder(poList, mpe.MonitorParam);
                DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
            }
            //显示确认面板
            else
            {
                // The window gets the row list and this view model, whose SendPlaceOrderCmd
                // completes the order.
                view.ShowWindows(ViewName.ConfirmPlaceOrder, this.RspPlaceOrderList, this);
            }
        }
        //询价下单
        protected virtual void PromptPlaceOrderCmdExecute(string direct)
        {
            // No validation runs here. An empty direction reuses the draft's current direction.
            if (string.IsNullOrEmpty(direct))
            {
                direct = PoEntity.PO.detail.direct.ToString();
            }
            CalcPlaceOrder(direct);
            // The prompt window receives the setting that controls whether order prompts are
            // shown.
            view.ShowWindows(ViewName.PlaceOrderPrompt, SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsShowOrderPmt);
        }

        //下单确认单里点发送下单
        protected virtual void SendPlaceOrderCmdExecute()
        {
            List<PlaceOrder> poList = new List<PlaceOrder>();
            foreach (PlaceOrderEntity item in RspPlaceOrderList)
            {
                // Only rows left checked are sent; if every row is unchecked, an empty list is
                // passed on.
                if (!item.IsChecked)
                {
                    continue;
                }
                poList.Add(item.PO);
            }

            // The direction comes from PoEntity as set by the last CalcPlaceOrder, not from each
            // row.
            MonitorParamEntity mpe = (PoEntity.PO.detail.direct == FutureBiz.Direct.Buy) ? PoMonitorParams.BullMonitorParam : PoMonitorParams.BearMonitorParam;
            DataManager.Instance.ChuringTool.PlaceOrder(poList, mpe.MonitorParam);
            DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
            view.HideWindows(ViewName.ConfirmPlaceOrder);
        }

        /// <summary>
        /// 触发单下单
        /// </summary>
        private void TriggerPlaceOrderCmdExecute(string direct)
        {
            // Same account and quantity checks as an immediate order, before the trigger-specific
            // tick check.
            if (!ValidatePlaceOrder())
            {
                return;
            }
            // The trigger is set against the contract's last price, so it needs a loaded tick.
            if (CurrentTickEntity == null)
            {
                ClientMessage.ShowMessage(string.Format("触发单失败: {0}", "没有行情数据"));
                return;
            }

            // Fills RspPlaceOrderList from the trigger draft; see CalcTriggerPlaceOrder.
            List<PlaceOrder> poList = CalcTriggerPlaceOrder(direct);
            if (!IsShowConfirmOrderDialog)
            {
                // The direction picks the bull or bear monitor parameters, as for immediate
                // orders.
                MonitorParamEntity mpe = (TriggerPoEntity.PO.detail.direct == FutureBiz.Direct.Buy) ? PoMonitorParams.BullMonitorParam : PoMonitorParams.BearMonitorParam;
                // The last price of the current tick is passed as the reference for the trigger.
                DataManager.Instance.ChuringTool.PlaceConditionOrder(poList, TriggerPoEntity.TriggerPrice, CurrentTickEntity.Tick.last, mpe.MonitorParam);
                DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
            }
            else
            {
                // The trigger confirmation window sends through SendTriggerPlaceOrderCmd.
                view.ShowWindows(ViewName.ConfirmTriggerPlaceOrder, this.RspPlaceOrderList, this);
            }
        }

        /// <summary>
        /// 触发询价单下单
        /// </summary>
        protected void PromptTriggerPlaceOrderCmdExecute(string direct)
        {
            // Like PromptPlaceOrderCmdExecute, this skips validation and the tick check. An empty
            // direction reuses the immediate draft's direction, not the trigger draft's.
            if (string.IsNullOrEmpty(direct))
            {
                direct = PoEntity.PO.detail.direct.ToString();
            }

            CalcTriggerPlaceOrder(direct);
            view.ShowWindows(ViewName.TriggerPlaceOrderPrompt, SysGlobals.GlSysSettings.SysBaseSettings.SysTradeSettings.IsShowOrderPmt);
        }

        //将poentity相关的内容复制到triggerpoentity内
        private void CopyToTriggerPOEntity(PlaceOrderEntity poe, PlaceOrderEntity triggerPoe)
        {
            // Copies only contract, aim type and position type; the caller sets price, direction
            // and rule.
            triggerPoe.PO.detail.codeId = poe.PO.detail.codeId;
            triggerPoe.PO.detail.aimType = poe.PO.detail.aimType;
            triggerPoe.PO.detail.psType = poe.PO.detail.psType;
        }

        /// <summary>
        /// 触发下单确认单里点发送下单
        /// </summary>
        protected void SendTriggerPlaceOrderCmdExecute()
        {
            List<PlaceOrder> poList = new List<PlaceOrder>();
            foreach (PlaceOrderEntity item in RspPlaceOrderList)
            {
                // Only checked rows are collected, as in SendPlaceOrderCmdExecute.
                if (!item.IsChecked)
                {
                    continue;
                }
                poList.Add(item.PO);
            }
            MonitorParamEntity mpe = (TriggerPoEntity.PO.detail.direct == FutureBiz.Direct.Buy) ? PoMonitorParams.BullMonitorParam : PoMonitorParams.BearMonitorParam;
            // The last price is read from CurrentTickEntity at send time, which can be newer than
            // when the window opened.
            DataManager.Instance.ChuringTool.PlaceConditionOrder(poList, TriggerPoEntity.TriggerPrice, CurrentTickEntity.Tick.last, mpe.MonitorParam);
            DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
            view.HideWindows(ViewName.ConfirmTriggerPlaceOrder);
        }


        //打开账户交易设置参数窗口
        private void ShowAccountTradeSettingsCmdExecute()
        {
            view.ShowWindows(ViewName.AccountUserDefMultiple, null);
        }

        //下单价格增减
        private void UpDownOrderPriceCmdExecute(SpinEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            //设为指定价格
            SelectedPlaceOrderPriceType = PlaceOrderPriceType.AppointPrice;
            // Switching to AppointPrice first keeps tick updates from overwriting the manual
            // price.
            UpDownOrderPrice(e.Direction == SpinDirection.Increase, ref poEntity);
            PoEntity = poEntity;

            // Offsets are recomputed from the plain price: 3500.2 with offset 2 and tick 0.2 gives
            // buy 3500.6 and sell 3499.8.
            ChangeOrderOffsetCmdExecute();
        }

        //条件单下单价格增减
        private void UpDownTriggerOrderPriceCmdExecute(SpinEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            //设为指定价格
            SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.AppointPrice;
            // Same manual step for the trigger draft, which stops tick updates on it too.
            UpDownOrderPrice(e.Direction == SpinDirection.Increase, ref triggerPoEntity);
            TriggerPoEntity = triggerPoEntity;

            // Rebuilds the trigger and order display prices from the new plain price.
            ChangeTriggerOrderOffsetCmdExecute();
        }
        //下单偏极量增减
        private void ChangeOrderOffsetCmdExecute()
        {
            // The base is the plain price, not the display price, so repeated clicks do not
            // accumulate the offset.
            CalcOffsetPrice(ref poEntity, CurrentCPEntity);
            PoEntity = poEntity;
        }
        //条件下单偏极量增减
        protected virtual void ChangeTriggerOrderOffsetCmdExecute()
        {
            CalcTriggerOffsetPrice(ref triggerPoEntity, CurrentCPEntity);
            TriggerPoEntity = triggerPoEntity;
        }
        //自动选则开平
        private void SetPsTypeCmdExecute()
        {
            // Only clears the flag; the position type set through IsAutoOpenCover stays.
            IsAutoOpenCover = false;
        }
        //交易设置
        private void TradeSettingCmdExecute()
        {
            view.ShowWindows(ViewName.TradeCancleSettings, null);
        }

        //选择下单价格列表项Command
        private void SelectPlaceOrderPriceCmdExecute(string priceType)
        {
            // An empty parameter changes nothing.
            if (string.IsNullOrEmpty(priceType))
            {
                return;
            }

            PlaceOrderPriceType type;
            // An unknown name leaves type at the enum's default value.
            Enum.TryParse<PlaceOrderPriceType>(priceType, out type);

            //设为指定价格
            SelectedPlaceOrderPriceType = PlaceOrderPriceType.AppointPrice;
            // Both drafts are marked AppointPrice so later ticks keep the picked price; the price
            // is taken from the current tick once.
            SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.AppointPrice;

            SetPlaceOrderPrice(type, type);
        }
        //设置下单类型和触发类型
        protected void SetPlaceOrderPrice(PlaceOrderPriceType poPriceType, PlaceOrderPriceType triggerPoPriceType)
        {
            //下单
            SetGangedPlaceOrderPrice(ref poEntity, poPriceType, CurrentTickEntity);
            // Protected so derived views can give the two drafts different price types.
            PoEntity = poEntity;

            //条件单
            SetGangedPlaceOrderPrice(ref triggerPoEntity, triggerPoPriceType, CurrentTickEntity);
            TriggerPoEntity = triggerPoEntity;

            // Offsets are added to the current display prices, so the two-sided types keep
            // separate buy and sell bases.
            CalcOffsetPrice();
        }
        /// <summary>
        /// 计算下单偏差量和条件单触发点位
        /// </summary>
        private void CalcOffsetPrice()
        {
            CalcOffsetPrice(ref poEntity, CurrentCPEntity, true);
            PoEntity = poEntity;

            CalcTriggerOffsetPrice(ref triggerPoEntity, CurrentCPEntity, true);
            TriggerPoEntity = triggerPoEntity;
        }

        //转换PlaceOrderRule
        private PlaceOrderRule TransPlaceOrderRule(PlaceOrderRule placeOrderRule)
        {
            // Builds a separate rule on each call, so the draft, MultiOrderCal and each row hold
            // distinct copies.
            PlaceOrderRule rule = new PlaceOrderRule();
            rule.type = placeOrderRule.type;
            if (placeOrderRule.type == FutureBiz.PlaceOrderRuleType.ClearPoint)
            {
                // ClearPoint values are divided by 100, so 50 becomes 0.5; other types pass
                // through unchanged.
                rule.value = placeOrderRule.value / 100;
            }
            else
            {
                rule.value = placeOrderRule.value;
            }
            return rule;

        }
        #endregion

        #region 业务逻辑事件
        /// <summary>
        /// 交易账户数据集合监听
        /// </summary>
        private void TradeAccountData_TradeAccountDataChanged(object sender, TradeAccountArgs e)
        {
            // Only removals matter; added or changed accounts leave the selection as it is.
            if (e.Action != DataCollectionChangedAction.Remove)
            {
                return;
            }

            for (int i = 0; i < selectedTradeAccounts.Count; i++)
            {
                // Entries equal to the removed account are dropped from the selection.
                if (selectedTradeAccounts[i].Equals(e.TradeAccountEntity.TradeAccount))
                {
                    selectedTradeAccounts.Remove(selectedTradeAccounts[i]);
                }
            }
        }

        /// <summary>
        /// 行情点击序列数据集合监听
        /// </summary>
        private void MarketDataDeepLevelData_DataDeepLevelDataChanged(object sender, DataDeepLevelDataArgs e)
        {
            //移除非Release环境下的执行
            if (System.Windows.Application.Current == null)
            {
                return;
            }

            // BeginInvoke queues the work on the UI dispatcher and returns without waiting, so the
            // code check and the writes to bound properties happen on the UI thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)delegate()
            {
                // A draft without a contract ignores every tick.
                if (string.IsNullOrEmpty(poEntity.PO.detail.codeId.code))
                {
                    return;
                }

                foreach (TickDeepLevelEntity item in e.TickEntitys)
                {
                    CodeID codeId = item.Tick.codeId;
                    // Only the first tick in the batch that matches the draft's contract is used.
                    if (!codeId.code.Equals(poEntity.PO.detail.codeId.code))
                    {
                        continue;
                    }

                    CurrentTickEntity = item;

                    UpdatePlaceOrderWhenMarketDataChanged();
                    break;
                }
            });
        }

        //行情点击序列更新时下单数据联动
        private void UpdatePlaceOrderWhenMarketDataChanged()
        {
            //下单价格列表项总是指定价格（ie:点击了对方价、挂单价、最新价等数值操作）
            if (SelectedPlaceOrderPriceType != PlaceOrderPriceType.AppointPrice)
            {
                // Only drafts priced from the book follow each tick; a draft set to AppointPrice
                // keeps its manual price.
                SetGangedPlaceOrderPrice(ref poEntity, SelectedPlaceOrderPriceType, CurrentTickEntity);
                // The offset is added to the current display prices, which
                // SetGangedPlaceOrderPrice has just refreshed for the book-derived types.
                CalcOffsetPrice(ref poEntity, CurrentCPEntity, true);
                PoEntity = poEntity;
            }

            //条件单下单价格列表项总是指定价格（ie:点击了对方价、挂单价、最新价等数值操作）
            if (SelectedPlaceOrderPriceTypeTrigger != PlaceOrderPriceType.AppointPrice)
            {
                // The trigger draft follows its own price type, independent of the immediate
                // draft's.
                SetGangedPlaceOrderPrice(ref triggerPoEntity, SelectedPlaceOrderPriceTypeTrigger, CurrentTickEntity);
                CalcTriggerOffsetPrice(ref triggerPoEntity, CurrentCPEntity, true);
                TriggerPoEntity = triggerPoEntity;
            }
        }
        #endregion
    }
}
