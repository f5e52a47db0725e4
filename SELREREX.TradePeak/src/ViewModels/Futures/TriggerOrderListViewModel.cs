/*
 * Shows the data center's condition (trigger) orders filtered by trade account and keeps the list
 * in step with the data center. The constructor subscribes to change and delete events, which are
 * marshalled to the UI dispatcher and applied one order at a time. A linked-view message of type
 * TradeAccount rebuilds the whole list. An order is shown only if it passes both
 * ChoseTradeAccountInfo and the account list of the current linked message. Cleanup must be called
 * to unsubscribe from the data center events.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Entity;
using CppBllWrapper;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class TriggerOrderListViewModel : BaseGangedViewModel
    {
        private IDataList view;
        /// <summary>
        /// When set, only orders whose placeOrder.tradeAcc equals this account are shown. Null
        /// means no restriction.
        /// </summary>
        public TradeAccountInfo ChoseTradeAccountInfo;
        private ObservableCollection<ConditionOrderEntity> conditionOrderList;

        public ObservableCollection<ConditionOrderEntity> ConditionOrderList
        {
            get
            {
                // On first read, loads a snapshot and then calls FilterData, which replaces the
                // field with a filtered copy through the setter.
                if (conditionOrderList == null)
                {
                    conditionOrderList = LoadConditionOrderList();
                    FilterData();
                }
                return conditionOrderList;
            }
            set
            {
                conditionOrderList = value;
                RaisePropertyChanged("ConditionOrderList");
            }
        }


        public TriggerOrderListViewModel(IDataList view)
        {
            this.view = view;
            //注册数据更改事件
            DataManager.Instance.DataCenter.ConditionOrderData.ConditionOrderDataChanged += ConditionOrderData_ConditionOrderDataChanged;
            DataManager.Instance.DataCenter.ConditionOrderData.ConditionOrderDataDeleted += ConditionOrderData_ConditionOrderDataDeleted;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            //解除数据更改事件
            DataManager.Instance.DataCenter.ConditionOrderData.ConditionOrderDataChanged -= ConditionOrderData_ConditionOrderDataChanged;
            DataManager.Instance.DataCenter.ConditionOrderData.ConditionOrderDataDeleted -= ConditionOrderData_ConditionOrderDataDeleted;
        }

        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            // Only trade account messages change the filter. All other linked message types are
            // ignored here.
            if (gangedMsg.GangedType == GangedType.TradeAccount)
            {
                FilterData();
            }
        }

        private ObservableCollection<ConditionOrderEntity> LoadConditionOrderList()
        {
            // Copies the data center's list into a new collection, so filtering and later edits
            // here do not change the source list.
            return new ObservableCollection<ConditionOrderEntity>(DataManager.Instance.DataCenter.ConditionOrderData.ConditionOrderList);

        }

        #region 撤销触发单命令

        private RelayCommand<ConditionOrderEntity> cancelTriggerOrderCmd;

        public RelayCommand<ConditionOrderEntity> CancelTriggerOrderCmd
        {
            get { return cancelTriggerOrderCmd ?? (cancelTriggerOrderCmd = new RelayCommand<ConditionOrderEntity>(CancelTriggerOrderCmdExecute)); }
        }

        private void CancelTriggerOrderCmdExecute(ConditionOrderEntity coe)
        {
            if (coe == null)
                return;
            // Cancelling goes by order number. The list itself changes later, when the data center
            // raises its change event.
            DataManager.Instance.ChuringTool.CancelConditionOrder(coe.CdOrder.orderNo);
        }
        #endregion

        #region 数据更改

        private void ConditionOrderData_ConditionOrderDataChanged(object sender, ConditionOrderDataArgs e)
        {
            // The list is updated on the UI dispatcher, since the bound collection must change on
            // the UI thread.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    RefreshConditionOrderData(e.CoEntity, e.Action == DataCollectionChangedAction.Remove);
                })
            );
        }

        private void ConditionOrderData_ConditionOrderDataDeleted(object sender, TradeUserIndexArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        DeleteConditionOrderDataByUserId(e.LogUserId);
                    })
                );
        }
        /// <summary>
        /// 刷新条件单数据
        /// </summary>
        /// <param name="coe"></param>
        /// <param name="isRemove"></param>
        private void RefreshConditionOrderData(ConditionOrderEntity coe, bool isRemove)
        {
            // Orders are matched by orderNo. A matched order is removed when the event is a Remove
            // or when it no longer passes the filter; otherwise only its CdOrder is replaced. An
            // unmatched order that passes the filter is inserted at the top and scrolled into
            // view, and an unmatched order that fails it is ignored.
            var isFilter = FilterHandler(coe);

            var isExit = false;
            for (var i = 0; i < ConditionOrderList.Count; i++)
            {
                if (ConditionOrderList[i].CdOrder.orderNo.Equals(coe.CdOrder.orderNo))
                {
                    if (isRemove || !isFilter)
                    {
                        ConditionOrderList.Remove(ConditionOrderList[i]);
                    }
                    else  //只有部分信息需要更新
                    {
                        ConditionOrderList[i].CdOrder = coe.CdOrder;
                    }
                    isExit = true;
                    break;
                }
            }

            if (!isExit)
            {
                if (isFilter)
                {
                    ConditionOrderList.Insert(0, coe);
                    view.ScrollGridToDataRow(coe);
                }
            }
        }
        /// <summary>
        /// 根据用户ID删除相关的条件单
        /// </summary>
        /// <param name="loginId"></param>
        private void DeleteConditionOrderDataByUserId(InterLoginId loginId)
        {
            // Removes every order whose account index equals the given login. The i-- after
            // RemoveAt keeps the index on the element that moved into the freed slot.
            for (var i = 0; i < ConditionOrderList.Count; i++)
            {
                if (ConditionOrderList[i].TradeUser.TradeUser.accountIndex.Equals(loginId))
                {
                    ConditionOrderList.RemoveAt(i--);
                }
            }
        }

        #endregion

        /// <summary>
        /// 筛选数据
        /// </summary>
        private void FilterData()
        {
            var conditionOrderList = LoadConditionOrderList();

            // Same removal pattern: the i-- keeps the index correct after each RemoveAt. Assigning
            // through the setter then raises ConditionOrderList for the view.
            for (var i = 0; i < conditionOrderList.Count; i++)
            {
                if (!FilterHandler(conditionOrderList[i]))
                {
                    conditionOrderList.RemoveAt(i--);
                }
            }
            ConditionOrderList = conditionOrderList;
        }

        private bool FilterHandler(object oe)
        {
            var isFilter = true;
            var gangedMsg = GetGangedMsg();

            var coeEntity = (ConditionOrderEntity)oe;

            // The chosen account is checked first and can reject on its own. Otherwise, if the
            // current linked message carries TradeAccounts, the order must match one of them. With
            // no message, or a null account list, it passes.
            isFilter = isFilter && FilterByChoseTradeAccountInfo(coeEntity);
            if (!isFilter)
                return isFilter;

            if (gangedMsg != null && gangedMsg.TradeAccounts != null)
            {
                isFilter = gangedMsg.TradeAccounts.Any(o => o.TradeAccount.Equals(coeEntity.CdOrder.placeOrder.tradeAcc));
            }
            return isFilter;
        }

        private bool FilterByChoseTradeAccountInfo(ConditionOrderEntity coEntity)
        {
            var result = true;
            if (ChoseTradeAccountInfo == null)
                return result;

            if (!ChoseTradeAccountInfo.TradeAccountEntity.TradeAccount.Equals(coEntity.CdOrder.placeOrder.tradeAcc))
            {
                result = false;

            }
            return result;
        }

        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            // Besides the base zoom behaviour, the attached view is asked to zoom as well.
            view.ZoomWindow(true);
        }
    }
}
