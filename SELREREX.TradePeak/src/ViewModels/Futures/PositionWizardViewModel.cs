/*
 * Turns held futures positions into closing, reversing, increasing or reducing orders, lists them
 * in RspPlaceOrderList for the user to check, and then sends the checked ones or places them as
 * conditional orders. PositionListVm must be assigned before any command runs, since every path
 * reads positions from it. One path, AdjustAction, uses SelectedPositionSizes with IsLongCheck,
 * CoverAction, IRRatio and PriceType to rebuild the list in place. The other path, CoverPosition
 * and AdjustPosition, uses the whole PositionSizeList and opens the ConfirmAdjustPosition window,
 * whose SendPlaceOrderCmd sends and closes it. UseTriggerPo switches both the order building and
 * SendCmd to the conditional-order service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using CppBllWrapper;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class PositionWizardViewModel : ViewModelCore
    {
        private IWindowView windowView;

        /// <summary>
        /// When true, AdjustAction builds one-lot closing orders itself instead of asking the
        /// adjust-position service. SendCmd then places each checked order as a price-condition or
        /// trailing-stop order instead of sending it at once.
        /// </summary>
        public bool UseTriggerPo = false;

        /// <summary>
        /// 持仓列表ViewModel
        /// </summary>
        private PositionListViewModel positionListVm = null;
        public PositionListViewModel PositionListVm
        {
            get { return positionListVm; }
            set { positionListVm = value; }
        }
        /// <summary>
        /// Preview of computed orders, each with a check flag. It is a plain List, so Clear and Add
        /// raise no collection notification; only assigning the property raises PropertyChanged.
        /// </summary>
        private List<PlaceOrderEntity> rspPlaceOrderList = null;
        public List<PlaceOrderEntity> RspPlaceOrderList
        {
            get { return rspPlaceOrderList ?? (rspPlaceOrderList = new List<PlaceOrderEntity>()); }
            set
            {
                rspPlaceOrderList = value;
                this.RaisePropertyChanged(() => RspPlaceOrderList);
            }
        }
        /// <summary>
        /// Percentage used for Increase and Reduce; SetRatio turns 20 into 0.2 for Increase and
        /// -0.2 for Reduce.
        /// </summary>
        private float iRRatio;
        public float IRRatio
        {
            get { return iRRatio; }
            set { iRRatio = value; }
        }
        /// <summary>
        /// Decides which side of each selected position AdjustAction works on: true marks only the
        /// long side, false only the short side.
        /// </summary>
        private bool isLongCheck = false;
        public bool IsLongCheck
        {
            get { return isLongCheck; }
            set
            {
                isLongCheck = value;
                this.RaisePropertyChanged(() => IsLongCheck);
            }
        }
        private CoverType coverAction;
        public CoverType CoverAction
        {
            get { return coverAction; }
            set
            {
                coverAction = value;
                this.RaisePropertyChanged(() => CoverAction);
            }
        }

        private PlaceOrderPriceType priceType;
        public PlaceOrderPriceType PriceType
        {
            get { return priceType; }
            set
            {
                priceType = value;
                this.RaisePropertyChanged(() => PriceType);
            }
        }

        private string priceTypeName;

        public string PriceTypeName
        {
            get { return priceTypeName; }
            set
            {
                priceTypeName = value;
            }
        }

        public enum CoverType
        {
            Cover,
            Reverse,
            Increase,
            Reduce
        }

        private ObservableCollection<MenuItemEntity> quoteMenus = new ObservableCollection<MenuItemEntity>();

        public ObservableCollection<MenuItemEntity> QuoteMenus
        {
            get { return quoteMenus; }
            set
            {
                quoteMenus = value;
            }
        }

        double menuOpacity = 0.9;
        public double MenuOpacity
        {
            get { return menuOpacity; }
            set
            {
                menuOpacity = value;
                this.RaisePropertyChanged("MenuOpacity");
            }
        }

        public enum TriggerPoType
        {
            价格触发,
            跟踪止盈
        }

        private TriggerPoType selectedTriggerPoType;

        public TriggerPoType SelectedTriggerPoType
        {
            get { return selectedTriggerPoType; }
            set
            {
                selectedTriggerPoType = value;
                this.RaisePropertyChanged(() => SelectedTriggerPoType);
            }
        }

        /// <summary>
        /// A single instance exposed without a setter; its Offset and UsePercentOffset set the
        /// trailing-stop distance in SendCmdExecute.
        /// </summary>
        TriggerPoTypeValue triggerOffset1 = new TriggerPoTypeValue();
        public TriggerPoTypeValue TriggerOffset1
        {
            get { return triggerOffset1; }
        }

        /// <summary>
        /// Trigger level passed to the price-condition order in SendCmdExecute.
        /// </summary>
        double triggerPrice;
        public double TriggerPrice
        {
            get { return triggerPrice; }
            set
            {
                triggerPrice = value;
                RaisePropertyChanged(() => TriggerPrice);
            }
        }

        private RelayCommand sendCmd;

        public RelayCommand SendCmd
        {
            get
            {
                return sendCmd ?? (sendCmd = new RelayCommand(SendCmdExecute));
            }
        }

        private RelayCommand positionSendCmd;

        public RelayCommand PositionSendCmd
        {
            get
            {
                return positionSendCmd ?? (positionSendCmd = new RelayCommand(positionSendExecute));
            }
        }

        private RelayCommand promptPositionSendCmd;
        public RelayCommand PromptPositionSendCmd
        {
            get
            {
                return promptPositionSendCmd ?? (promptPositionSendCmd = new RelayCommand(PromptPositionSendExecute));
            }
        }

        private RelayCommand coverPositionCmd;
        public RelayCommand CoverPositionCmd
        {
            get
            {
                return coverPositionCmd ?? (coverPositionCmd = new RelayCommand(CoverPositionCmdExecute));
            }
        }
        private RelayCommand reversePositionCmd;
        public RelayCommand ReversePositionCmd
        {
            get { return reversePositionCmd ?? (reversePositionCmd = new RelayCommand(ReversePositionCmdExecute)); }
        }
        private RelayCommand<Object> increasePositionCmd;
        public RelayCommand<Object> IncreasePositionCmd
        {
            get
            {
                return increasePositionCmd ?? (increasePositionCmd = new RelayCommand<object>(IncreasePositionCmdExecute));
            }
        }
        private RelayCommand<Object> reducePositionCmd;
        public RelayCommand<Object> ReducePositionCmd
        {
            get
            {
                return reducePositionCmd ?? (reducePositionCmd = new RelayCommand<object>(ReducePositionCmdExecute));
            }
        }
        private RelayCommand sendPlaceOrderCmd;
        public RelayCommand SendPlaceOrderCmd
        {
            get
            {
                return sendPlaceOrderCmd ?? (sendPlaceOrderCmd = new RelayCommand(SendPlaceOrderCmdExecute));
            }
        }


        public PositionWizardViewModel(IWindowView view)
        {
            windowView = view;
        }
        private void positionSendExecute()
        {
            SendPlaceOrder();
        }

        private void PromptPositionSendExecute()
        {
            AdjustAction();
        }

        /// <summary>
        /// AdjustAction runs first, so the list is rebuilt from the current selection and settings
        /// before the checked entries are picked. The one exception is a null
        /// SelectedPositionSizes, which keeps the existing entries. The sent orders are then stored
        /// in the order data.
        /// </summary>
        private void SendPlaceOrder()
        {
            AdjustAction();

            List<PlaceOrder> playOrderList = new List<PlaceOrder>();
            foreach (PlaceOrderEntity pse in RspPlaceOrderList)
            {
                if (pse.IsChecked)
                {
                    playOrderList.Add(pse.PO);
                }
            }
            DataManager.Instance.TradeCenterClr.ReqPlaceOrder(playOrderList);
            DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(playOrderList);       // 保存或增加订单数据
        }

        /// <summary>
        /// Rebuilds RspPlaceOrderList from the selected positions. The side flags of every selected
        /// entity are overwritten here, so IsLongCheck overrides any earlier check. The order
        /// source follows a fixed priority: UseTriggerPo first, then CoverAction. Each resulting
        /// order gets its price type set before it is wrapped, and the list always ends with at
        /// least one entry, a blank one when nothing was produced.
        /// </summary>
        private void AdjustAction()
        {
            // 列表is为空，代表从K线界面的调仓界面调用,将resp加一行，以便添加
            if (PositionListVm.SelectedPositionSizes == null)
            {
                // With no selection the existing entries are kept; a blank entry is added only
                // when the list is empty, so the grid has a row to fill in.
                if (RspPlaceOrderList.Count == 0)
                {
                    RspPlaceOrderList.Add(new PlaceOrderEntity());
                }
                return;
            }

            if (IsLongCheck)
            {
                foreach (var ps in PositionListVm.SelectedPositionSizes)
                {
                    // Each selected item is expected to be a PositionSizeEntity, which is a
                    // reference type, so the flags change on the entity itself and the position
                    // list sees them.
                    var pse = ps as PositionSizeEntity;
                    pse.LongChecked = true;
                    pse.ShortChecked = false;
                }
            }
            else
            {
                foreach (var ps in PositionListVm.SelectedPositionSizes)
                {
                    var pse = ps as PositionSizeEntity;
                    pse.LongChecked = false;
                    pse.ShortChecked = true;
                }
            }

            List<PlaceOrder> list = null;

            List<PositionSizeEntity> pseList = new List<PositionSizeEntity>();

            foreach (var item in PositionListVm.SelectedPositionSizes)
            {
                pseList.Add(item as PositionSizeEntity);
            }

            List<AdjustParam> posList = GetAdjustParams(pseList);
            // 获取平仓，反手，加，减的order

            if (UseTriggerPo)
            {
                list = GetPoListByPseList(pseList);
            }
            else if (CoverAction == CoverType.Cover)
            {
                list = DataManager.Instance.AdjustPositionClr.ComputeOrderForCover(posList);
            }
            else if (CoverAction == CoverType.Reverse)
            {
                list = DataManager.Instance.AdjustPositionClr.ComputeOrderForReverse(posList);
            }
            else if (CoverAction == CoverType.Increase || CoverAction == CoverType.Reduce)
            {
                // For example, an IRRatio of 10 gives 0.1 for Increase and -0.1 for Reduce.
                float ratio = SetRatio(IRRatio, CoverAction == CoverType.Increase);

                list = DataManager.Instance.AdjustPositionClr.PositionsToOrdersByRatio(posList, ratio);
            }

            // Old entries are dropped even when the new computation yields nothing; the blank
            // entry below then takes their place.
            RspPlaceOrderList.Clear();
            // 改成其他类型的数据，方便显示
            if (list != null && list.Count > 0)
            {
                foreach (PlaceOrder po in list)
                {
                    SetOrderPrice(po, PriceType);

                    RspPlaceOrderList.Add(new PlaceOrderEntity(po));
                }
            }
            if (RspPlaceOrderList.Count == 0)
            {
                RspPlaceOrderList.Add(new PlaceOrderEntity());
            }
        }

        /// <summary>
        /// Builds one-lot speculative closing orders without the adjust service. A checked long
        /// side with open lots gives a SALE and a checked short side gives a BUY, so one entity can
        /// yield two orders. No price is set here; AdjustAction applies SetOrderPrice afterwards.
        /// </summary>
        private List<PlaceOrder> GetPoListByPseList(List<PositionSizeEntity> pseList)
        {
            List<PlaceOrder> list = new List<PlaceOrder>();
            foreach (var pse in pseList)
            {
                if (pse.LongChecked && pse.PositionSizeInfo.Long.total > 0)
                {
                    PlaceOrder pl = new PlaceOrder()
                    {
                        tradeAcc = pse.PositionSizeInfo.tradeAcc,
                        quantity = 1,
                        detail = new PlaceOrderData()
                        {
                            codeId = pse.PositionSizeInfo.codeId,
                            direct = Direct.SALE,
                            psType = PositionType.Speculation,
                            aimType = pse.PositionSizeInfo.aimType
                        }
                    };
                    list.Add(pl);
                }
                if (pse.ShortChecked && pse.PositionSizeInfo.Short.total > 0)
                {
                    PlaceOrder ps = new PlaceOrder()
                    {
                        tradeAcc = pse.PositionSizeInfo.tradeAcc,
                        quantity = 1,
                        detail = new PlaceOrderData()
                        {
                            codeId = pse.PositionSizeInfo.codeId,
                            direct = Direct.BUY,
                            psType = PositionType.Speculation,
                            aimType = pse.PositionSizeInfo.aimType
                        }
                    };
                    list.Add(ps);
                }
            }

            return list;
        }

        /// <summary>
        /// MarketPrice maps to MARKET_BEST and every other price type to LIMIT. Only OpponentPrice
        /// fills in the price, from the first depth level: a buy takes the ask and a sell takes the
        /// bid. With no market entry for the code, the type is still set but the price is left as
        /// it was.
        /// </summary>
        private void SetOrderPrice(PlaceOrder po, PlaceOrderPriceType priceType)
        {
            po.detail.orderPriceType = priceType == PlaceOrderPriceType.MarketPrice
                    ? OrderPriceType.MARKET_BEST
                    : OrderPriceType.LIMIT;

            var meEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(po.detail.codeId.code);
            if (meEntity == null) return;
            if (priceType == PlaceOrderPriceType.OpponentPrice)
            {
                // 限价模式，获取盘口价格，设为下单价格
                po.detail.price = po.detail.direct == Direct.BUY ?
                    meEntity.Tick.bidAsks[0].ask : meEntity.Tick.bidAsks[0].bid;
            }
        }

        /// <summary>
        /// Converts a percentage to a signed fraction: 25 becomes 0.25 when increasing and -0.25
        /// when reducing.
        /// </summary>
        private float SetRatio(float val, bool isInCreate)
        {
            var ratio = isInCreate ? val / 100f : val / -100f;
            return ratio;
        }

        /// <summary>
        /// 根据已持仓的Size生成调仓的参数
        /// </summary>
        /// <param name="psList"></param>
        /// <returns></returns>
        private List<AdjustParam> GetAdjustParams(IEnumerable<PositionSizeEntity> psList)
        {
            // Here direct names the held side, BUY for a long holding and SALE for a short one,
            // with its full total. GetPoListByPseList uses the closing direction instead. Sides
            // that are unchecked or have a zero total are skipped, and a null input gives an empty
            // list.
            List<AdjustParam> posList = new List<AdjustParam>();
            AdjustParam p = null;
            if (psList == null)
            {
                return posList;
            }
            foreach (PositionSizeEntity pos in psList)
            {
                if (pos.LongChecked && pos.PositionSizeInfo.Long.total > 0)
                {
                    p = new AdjustParam()
                    {
                        tradeAccId = pos.PositionSizeInfo.tradeAcc,
                        codeId = pos.PositionSizeInfo.codeId,
                        direct = Direct.BUY,
                        postionSize = pos.PositionSizeInfo.Long.total
                    };
                    posList.Add(p);
                }

                if (pos.ShortChecked && pos.PositionSizeInfo.Short.total > 0)
                {
                    p = new AdjustParam()
                    {
                        tradeAccId = pos.PositionSizeInfo.tradeAcc,
                        codeId = pos.PositionSizeInfo.codeId,
                        direct = Direct.SALE,
                        postionSize = pos.PositionSizeInfo.Short.total
                    };
                    posList.Add(p);
                }
            }
            return posList;
        }

        /// <summary>
        /// 平仓，isReverse为true 时 为反手操作
        /// </summary>
        /// <param name="isReverse"></param>
        private void CoverPosition(bool isReverse = false)
        {
            // Uses the whole PositionSizeList with each entity's current side flags, not
            // SelectedPositionSizes. When the service returns nothing, the previous entries stay
            // and no window opens. Otherwise the confirm window is shown with the list and this
            // view model, whose SendPlaceOrderCmd then sends the checked orders.
            List<AdjustParam> posList = GetAdjustParams(PositionListVm.PositionSizeList);
            List<PlaceOrder> rspList = null;
            if (isReverse)
                rspList = DataManager.Instance.AdjustPositionClr.ComputeOrderForReverse(posList);
            else
                rspList = DataManager.Instance.AdjustPositionClr.ComputeOrderForCover(posList);

            if (rspList != null && rspList.Count > 0)
            {
                RspPlaceOrderList.Clear();
                foreach (PlaceOrder po in rspList)
                {
                    RspPlaceOrderList.Add(new PlaceOrderEntity(po));
                }
                windowView.ShowWindows(ViewName.ConfirmAdjustPosition, RspPlaceOrderList, this);
            }
        }

        /// <summary>
        /// 按比例调整持仓
        /// </summary>
        /// <param name="fRatio">大于0表示非到，小于0表示减</param>
        private void AdjustPosition(float fRatio)
        {
            // Same flow as CoverPosition but with a ratio-based computation; fRatio is already a
            // fraction, such as 0.1 or -0.1.
            List<AdjustParam> posList = GetAdjustParams(PositionListVm.PositionSizeList);

            List<PlaceOrder> rspList = DataManager.Instance.AdjustPositionClr.PositionsToOrdersByRatio(posList, fRatio);
            if (rspList != null && rspList.Count > 0)
            {
                RspPlaceOrderList.Clear();
                foreach (PlaceOrder po in rspList)
                {
                    RspPlaceOrderList.Add(new PlaceOrderEntity(po));
                }
                windowView.ShowWindows(ViewName.ConfirmAdjustPosition, RspPlaceOrderList, this);
            }
        }

        private void SendCmdExecute()
        {
            try
            {
                // Without a position list nothing is sent.
                if (PositionListVm == null)
                    return;

                if (UseTriggerPo)
                {
                    // Each checked entry is placed on its own, as a one-order list with a fresh
                    // MonitorParam.
                    foreach (var pse in RspPlaceOrderList)
                    {
                        if (!pse.IsChecked)
                            continue;

                        List<PlaceOrder> poList = new List<PlaceOrder>() { pse.PO };

                        var mp = new MonitorParam();
                        if (SelectedTriggerPoType == TriggerPoType.价格触发)
                        {
                            // The order is first made a limit order at the opposite best price.
                            // The trigger level and the last traded price then go to the condition
                            // order. An entry whose contract has no tick data is skipped.
                            SetOrderPrice(pse.PO, PlaceOrderPriceType.OpponentPrice);
                            // 获取最新价
                            var tickEn = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(pse.PO.detail.codeId.code);
                            if (tickEn == null) continue;
                            DataManager.Instance.ChuringTool.PlaceConditionOrder(poList, this.TriggerPrice, tickEn.Tick.last, mp);
                        }
                        else
                        {
                            // 跟踪止盈
                            var cpe = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(pse.PO.detail.codeId.code);
                            if (cpe == null) continue;
                            // Percent mode passes a fraction, so an Offset of 5 gives 0.05.
                            // Otherwise Offset is multiplied by the contract's PriceTick, so 3
                            // with a tick of 0.2 gives 0.6. Entries without contract properties
                            // are skipped.
                            double offset = 0;
                            if ( TriggerOffset1.UsePercentOffset )
                            {//%
                                offset = TriggerOffset1.Offset / 100f;//%
                            }
                            else
                            {//元
                                //这里用最小跳价来重新计算出跟踪止盈的点数：点数=价格/最小变动价位
                                offset = TriggerOffset1.Offset * cpe.PriceTick;
                            }
                            
                            DataManager.Instance.ChuringTool.PlaceStopProfitConditionOrder(poList, offset, TriggerOffset1.UsePercentOffset, mp);
                        }

                        // 这里手动更新下状态 
                        DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(poList);
                    }
                }
                else
                {
                    // Immediate path: recompute, send the checked orders, then hide the window;
                    // the trigger path above leaves the window open.
                    positionSendExecute();
                    windowView.HideWindows(ViewName.None);
                }
            }
            catch (Exception ex)
            {
                // An exception from either path ends the loop and only its message is shown;
                // entries placed before it stay placed.
                ClientMessage.ShowMessage(ex.Message);
            }
        }

        private void CoverPositionCmdExecute()
        {
            CoverPosition();
        }
        private void ReversePositionCmdExecute()
        {
            CoverPosition(true);
        }
        private void IncreasePositionCmdExecute(object ratio)
        {
            float i;
            // The parameter is formatted to text and parsed. Text that does not parse leaves i at
            // 0, so it is ignored just like an explicit 0. For example, "20" becomes 0.2.
            float.TryParse(string.Format("{0}", ratio), out i);
            if (i.Equals(0)) return;
            i /= 100;
            AdjustPosition(i);
        }
        private void ReducePositionCmdExecute(object ratio)
        {
            float i;
            float.TryParse(string.Format("{0}", ratio), out i);
            if (i.Equals(0)) return;
            // A negative fraction marks a reduction, so "20" becomes -0.2.
            i /= -100;
            AdjustPosition(i);
        }
        private void SendPlaceOrderCmdExecute()
        {
            // Sends the entries as they stand, without recomputing, so check changes made in the
            // confirm window are kept. Only checked entries are sent, and then the confirm window
            // is hidden.
            List<PlaceOrder> playOrderList = new List<PlaceOrder>();
            foreach (PlaceOrderEntity pse in RspPlaceOrderList)
            {
                if (pse.IsChecked)
                {
                    playOrderList.Add(pse.PO);
                }
            }
            DataManager.Instance.TradeCenterClr.ReqPlaceOrder(playOrderList);    //发送平仓

            DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(playOrderList);       // 保存或增加订单数据
            windowView.HideWindows(ViewName.ConfirmAdjustPosition);
        }

    }


}
