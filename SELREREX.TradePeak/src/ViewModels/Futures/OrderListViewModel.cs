/*
 * Keeps a filtered copy of the shared futures order list for an order grid and lets the user
 * cancel one order or all visible orders. The full list is read from DataManager's order data, and
 * FilterData rebuilds the visible list by passing each order through FilterHandler. FilterHandler
 * checks the chosen trade account, the accounts in the current ganged message, the selected
 * capital account and the selected product category. Order change and delete events are posted to
 * the application dispatcher, and the handlers then patch the visible list in place instead of
 * reloading it. Cancel requests go to the trade center, sometimes after a confirm dialog shown
 * through the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Converter;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// Selecting an order sends a contract-code ganged message to the linked group. Receiving a
    /// trade-account ganged message refilters the list.
    /// </summary>
    public class OrderListViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// The view shows confirm and cancel-all dialogs, scrolls the grid to a row and zooms the
        /// window.
        /// </summary>
        private IDataList view;

        /// <summary>
        /// When set, only orders of this trade account pass FilterHandler; null turns that check
        /// off. Assigning it does not refilter by itself, so FilterData must run afterwards.
        /// </summary>
        public TradeAccountInfo ChoseTradeAccountInfo;
        /// <summary>
        /// 撤单
        /// </summary>
        private RelayCommand<OrderEntity> cancelOrderCmd;
        /// <summary>
        /// 直接撤单
        /// </summary>
        private RelayCommand<OrderEntity> directCancelOrderCmd;
        /// <summary>
        /// 选择委托单
        /// </summary>
        private RelayCommand<OrderEntity> selectOrderCmd;
        /// <summary>
        /// 批量撤单
        /// </summary>
        private RelayCommand cancelAllOrderCmd;
        /// <summary>
        /// 直接批量撤单
        /// </summary>
        private RelayCommand directCancelAllOrderCmd;
        /// <summary>
        /// 按资金账户过滤
        /// </summary>
        private RelayCommand<string> filterOrderCapitalCmd;

        /// <summary>
        /// Filters by product category. A null argument is ignored.
        /// </summary>
        private RelayCommand<CategoryEntity> filterOrderCategoryCmd;

        /// <summary>
        /// The visible, filtered list bound to the grid. It is created on the first read of
        /// OrderEntityList, and FilterData replaces it with a whole new list.
        /// </summary>
        private LockableCollection<OrderEntity> orderEntityList;

        private LockableCollection<OrderEntity> tempOrderEntityList;

        /// <summary>
        /// Account ids offered in the capital filter, with a "全部" entry first.
        /// GetOrderCapitalAccount fills it.
        /// </summary>
        private ObservableCollection<string> capitalOrderList;

        /// <summary>
        /// Categories offered in the category filter. An entry with an empty CategoryID stands for
        /// no category filter. GetOrderCategoryList fills it.
        /// </summary>
        private ObservableCollection<CategoryEntity> categorylOrderList;

        /// <summary>
        /// 撤单命令
        /// </summary>
        public RelayCommand<OrderEntity> CancelOrderCmd
        {
            get
            {
                // The command is created on first access and cached, so every binding gets the
                // same instance. The other command properties below work the same way.
                return this.cancelOrderCmd ?? (this.cancelOrderCmd = new RelayCommand<OrderEntity>(this.CancelOrderCmdExecute));
            }
        }
        /// <summary>
        /// 直接撤单
        /// </summary>
        public RelayCommand<OrderEntity> DirectCancelOrderCmd
        {
            get
            {
                return this.directCancelOrderCmd ?? (this.directCancelOrderCmd = new RelayCommand<OrderEntity>(this.DirectCancelOrderCmdExecute));
            }
        }
        /// <summary>
        /// 选择委托单
        /// </summary>
        public RelayCommand<OrderEntity> SelectOrderCmd
        {
            get
            {
                return this.selectOrderCmd ?? (this.selectOrderCmd = new RelayCommand<OrderEntity>(this.SelectOrderCmdExecute));
            }
        }
        /// <summary>
        /// 批量撤单
        /// </summary>
        public RelayCommand CancelAllOrderCmd
        {
            get
            {
                return this.cancelAllOrderCmd ?? (this.cancelAllOrderCmd = new RelayCommand(this.CancelAllOrderCmdExecute));
            }
        }
        /// <summary>
        /// 直接批量撤单
        /// </summary>
        public RelayCommand DirectCancelAllOrderCmd
        {
            get
            {
                return this.directCancelAllOrderCmd ?? (this.directCancelAllOrderCmd = new RelayCommand(this.DirectCancelAllOrderCmdExecute));
            }
        }

        /// <summary>
        /// 过滤账户命令
        /// </summary>
        public RelayCommand<string> FilterOrderCapitalCmd
        {
            get
            {
                return this.filterOrderCapitalCmd ?? (this.filterOrderCapitalCmd = new RelayCommand<string>(this.FilterOrderCapitalCmdExecute));
            }
        }

        public RelayCommand<CategoryEntity> FilterOrderCategoryCmd
        {
            get
            {
                return this.filterOrderCategoryCmd ?? (this.filterOrderCategoryCmd = new RelayCommand<CategoryEntity>(this.FilterOrderCategoryCmdExecute));
            }
        }

        public LockableCollection<OrderEntity> OrderEntityList
        {
            get
            {
                // On the first read, the field is loaded from the shared order data. FilterData
                // then assigns a filtered copy through the setter, which raises the change
                // notification, so the value returned here is already filtered.
                if (this.orderEntityList == null)
                {
                    orderEntityList = LoadOrderData();
                    this.FilterData();
                }
                return orderEntityList;
            }
            set
            {
                this.orderEntityList = value;
                this.RaisePropertyChanged("OrderEntityList");
            }
        }

        public ObservableCollection<string> CapitalOrderList
        {
            get
            {
                // This getter never returns null, because a missing list is created empty on read.
                return this.capitalOrderList ?? (this.capitalOrderList = new ObservableCollection<string>());
            }
            set
            {
                capitalOrderList = value;
                this.RaisePropertyChanged("CapitalOrderList");
            }
        }

        public ObservableCollection<CategoryEntity> CategorylOrderList
        {
            get
            {
                return this.categorylOrderList ?? (this.categorylOrderList = new ObservableCollection<CategoryEntity>());
            }
            set
            {
                categorylOrderList = value;
                this.RaisePropertyChanged("CategorylOrderList");
            }
        }

        /// <summary>
        /// Selected account tradeId. An empty value means no account filter.
        /// </summary>
        private string CurSelCapital = string.Empty;

        /// <summary>
        /// Selected category id. An empty value means no category filter.
        /// </summary>
        private string CurSelcategory = string.Empty;

        public OrderListViewModel(IDataList view)
        {
            this.view = view;
            // The shared data center holds these handlers until Cleanup removes them. Without
            // Cleanup this instance stays referenced and keeps receiving events.
            DataManager.Instance.DataCenter.OrderData.OrderDataChanged +=OrderData_OrderDataChanged;
            DataManager.Instance.DataCenter.OrderData.OrderDataDeleted +=OrderData_OrderDataDeleted;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            DataManager.Instance.DataCenter.OrderData.OrderDataChanged -=OrderData_OrderDataChanged;
            DataManager.Instance.DataCenter.OrderData.OrderDataDeleted -=OrderData_OrderDataDeleted;
        }
      
        /// <summary>
        /// Cancels after a confirm dialog.
        /// </summary>
        private void CancelOrderCmdExecute(OrderEntity orderEntity)
        {
            this.CancelOrder(orderEntity, true);
        }

        /// <summary>
        /// Cancels without asking.
        /// </summary>
        private void DirectCancelOrderCmdExecute(OrderEntity orderEntity)
        {
            this.CancelOrder(orderEntity, false);
        }

        private void SelectOrderCmdExecute(OrderEntity orderEntity)
        {
            // A null selection does nothing. Otherwise the order's contract code is broadcast to
            // the group, so the ganged views can switch to it.
            if (orderEntity == null)
            {
                return;
            }
            GangedMsg gangedMsg = GetGangedMsg();
            gangedMsg.GroupIds = GroupIds;
            gangedMsg.ContractCodeId = orderEntity.Order.codeId;
            gangedMsg.GangedType = GangedType.CodeID;
            SendGangedMsg(gangedMsg);
        }
        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            // Only trade-account messages matter here, because FilterHandler reads the ganged
            // message's trade accounts. Other message types are ignored.
            if (gangedMsg.GangedType == GangedType.TradeAccount)
            {
                FilterData();
            }
        }
        private void CancelAllOrderCmdExecute()
        {
            // Bulk cancel with a choice of orders is handled by the CancelAllOrder window. The
            // dialog result is not used here.
            Nullable<bool> res= view.ShowWindows(ViewName.CancelAllOrder,null);
        }

        private void DirectCancelAllOrderCmdExecute()
        {
            // Nothing happens when no orders are visible. Otherwise the user confirms once, and
            // then every visible (filtered) order is cancelled without a per-order prompt. Active
            // filters therefore limit which orders are cancelled, and finished orders are skipped
            // inside CancelOrder.
            if (OrderEntityList.Count > 0)
            {
                string content = string.Format("您确定要撤消所有委托单？");
                Nullable<bool> res = view.ShowWindows(ViewName.ConfirmDialog, content);
                // A dialog closed without an answer (null) and a No answer both abort.
                if (!res.GetValueOrDefault() || !res.HasValue)
                {
                    return;
                }
                for (int i = 0; i < OrderEntityList.Count; i++)
                {
                    OrderEntity orderEntity = OrderEntityList[i];
                    this.CancelOrder(orderEntity, false);
                }
            }
        }

        private void FilterOrderCapitalCmdExecute(string ca)
        {
            // The "全部" entry maps to an empty selection, which turns the account filter off. Any
            // other string must equal an order's tradeId exactly for the order to match.
            CurSelCapital = ca == "全部" ? string.Empty : ca;
            FilterData();
        }

        private void FilterOrderCategoryCmdExecute(CategoryEntity obj)
        {
            if (obj == null)
            {
                return;
            }
            // The "全部" item built in GetOrderCategoryList has an empty CategoryID, so choosing it
            // clears the category filter.
            CurSelcategory = obj.CategoryID;
            FilterData();
        }
        private LockableCollection<OrderEntity> LoadOrderData()
        {
            // Builds a fresh LockableCollection and fills it with Assign from the shared order
            // list. Callers filter and bind this new instance.
            LockableCollection<OrderEntity> tempOrderEntityList = new LockableCollection<OrderEntity>();

            tempOrderEntityList.Assign(DataManager.Instance.DataCenter.OrderData.OrderEntityList);
            return tempOrderEntityList;
        }
        /// <summary>
        /// 订单更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderData_OrderDataChanged(object sender, OrderDataArgs e)
        {
            // BeginInvoke queues the update on the application dispatcher, so the bound list is
            // changed there. A Remove action deletes the changed orders instead of updating them.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                RefreshOrderData(e.ChangedOEList, e.Action == DataCollectionChangedAction.Remove);
            }));
        }

        /// <summary>
        /// 订单数据删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderData_OrderDataDeleted(object sender, TradeUserIndexArgs e)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // On the dispatcher, removes every visible order whose account belongs to the
                // login whose data was deleted.
                DeleteOrderDataByUserId(e.LogUserId);
            }));
        }

        /// <summary>
        /// 订单更新
        /// </summary>
        /// <param name="oeList"></param>
        /// <param name="isRemove"></param>
        private void RefreshOrderData(List<OrderEntity> oeList, bool isRemove = false)
        {
            // Patches the visible list without a reload. For each changed order, an existing entry
            // with an identical Order is removed if the action is Remove or the order no longer
            // passes the filter; otherwise the entry is replaced in place. An unmatched order is
            // inserted only if it passes the filter. Example: an updated order whose account is no
            // longer among the ganged accounts gets removed.
            bool flag = false;
            bool isExistEntity = false;
            // BeginUpdate and EndUpdate bracket the whole batch, so every path through the loop
            // must reach EndUpdate.
            OrderEntityList.BeginUpdate();
            foreach (var item in oeList)
            {
                flag = FilterHandler(item);
                isExistEntity = false;
                for (int i = 0; i < OrderEntityList.Count; i++)
                {
                    OrderEntity entity = OrderEntityList[i];
                    // Matching uses Order.Identical rather than reference equality, so a new
                    // entity for the same order replaces the old one.
                    if (entity.Order.Identical(item.Order))
                    {
                        if (isRemove || !flag)
                        {
                            OrderEntityList.Remove(entity);
                        }
                        else
                        {
                            OrderEntityList[i] = item;
                        }
                        isExistEntity = true;
                        // Breaking right after Remove stops the loop before it reads an index that
                        // has shifted.
                        break;
                    }
                }
                if (!isExistEntity)
                {
                    if (flag)
                    {
                        // New orders go to index 0, so the newest appear on top.
                        OrderEntityList.Insert(0, item);
                    }
                }
            }
            OrderEntityList.EndUpdate();
            // If the batch holds any orders flagged IsTag, the grid scrolls to the last one of
            // them.
            var tagitems = oeList.Where(it => it.IsTag);
            if (tagitems != null && tagitems.Count() > 0)
            {
                view.ScrollGridToDataRow(tagitems.LastOrDefault());
            }
        }

        /// <summary>
        /// 删除机构下的数据
        /// </summary>
        /// <param name="loginId"></param>
        private void DeleteOrderDataByUserId(InterLoginId loginId)
        {
            for (int i = 0; i < OrderEntityList.Count; i++)
            {
                OrderEntity entity = OrderEntityList[i];
                if (entity.Order.tradeAcc.userId.Equals(loginId))
                {
                    // RemoveAt(i--) steps back so the element that moves into slot i is checked
                    // too. Example: entries 2 and 3 both match; after entry 2 is removed, the old
                    // entry 3 sits at index 2 and is examined next.
                    OrderEntityList.RemoveAt(i--);
                }
            }
        }


        /// <summary>
        /// A null entity or a null Order returns without sending anything.
        /// </summary>
        private void CancelOrder(OrderEntity orderEntity, bool isConfirm = false)
        {
            if (orderEntity == null || orderEntity.Order == null)
            {
                return;
            }
            // Orders whose status is in FinishedStatus are skipped and no request is sent.
            if (OrderStatusToEnableCancelConverter.FinishedStatus.Contains(orderEntity.Order.status))
            {
                return;
            }
            // The request identifies the order by its trade account, contract code and local order
            // number.
            CppBllWrapper.FutureBiz.CancelOrder cpo = new CppBllWrapper.FutureBiz.CancelOrder()
            {
                tradeAcc = orderEntity.Order.tradeAcc,
                codeId = orderEntity.Order.codeId,
                localOrderNo = orderEntity.Order.localOrderNo
            };
            // With confirmation, the dialog shows the account's tradeId and the trimmed orderNo. A
            // null or No result sends nothing.
            if (isConfirm)
            {
                string content = string.Format("您确定要对账户【{0}】下的【{1}】委托单进行快速撤单？", orderEntity.Order.tradeAcc.tradeId, string.Format("{0}", orderEntity.Order.orderNo).Trim());
                Nullable<bool> res = view.ShowWindows(ViewName.ConfirmDialog, content);
                if (!res.GetValueOrDefault() || !res.HasValue)
                {
                    return;
                }
            }
            // The request is sent here, and this method does not change the list itself.
            DataManager.Instance.TradeCenterClr.ReqCancelOrder(cpo);
        }

        private void FilterData()
        {
            // Rebuilds the visible list from the full shared list and assigns it through the
            // setter. The grid therefore receives one property-change notification rather than
            // per-item edits.
            LockableCollection<OrderEntity> tempView = LoadOrderData();
            for (int i = 0; i < tempView.Count; i++)
            {
                if (!FilterHandler(tempView[i]))
                {
                    tempView.RemoveAt(i);
                    // Stepping back after RemoveAt rechecks the element that moved into slot i.
                    i--;
                }
            }
            OrderEntityList = tempView;
        }

        private bool FilterHandler(object oe)
        {
            // Returns true only if the order passes every active check, in this order: chosen
            // trade account, ganged trade accounts (when the message carries a list), selected
            // tradeId, then the category derived from the contract code. The first failure returns
            // false at once. Example: with CurSelCapital "A1", an order of tradeId "B2" fails the
            // third check, and its category is never computed.
            bool result = true;
            GangedMsg gangedMsg = GetGangedMsg();
            // The cast throws for any argument that is not an OrderEntity.
            OrderEntity orderEntity = (OrderEntity)oe;
            result = result && FilterByChoseTradeAccountInfo(orderEntity);
            if (!result)
            {
                return result;
            }
            // A non-null but empty account list makes Any return false, so every order is
            // rejected.
            if (gangedMsg != null && gangedMsg.TradeAccounts != null)
            {
                result = gangedMsg.TradeAccounts.Any(o => o.TradeAccount.Equals(orderEntity.Order.tradeAcc));
                if (!result)
                {
                    return result;
                }
            }
            if (!string.IsNullOrEmpty(CurSelCapital))
            {
                result = result && orderEntity.Order.tradeAcc.tradeId == CurSelCapital;
                if (!result)
                {
                    return result;
                }
            }

            if (!string.IsNullOrEmpty(CurSelcategory))
            {
                string codeType = ContractPropertyEntity.GetCodeType(orderEntity.Order.codeId.code);
                result = result && codeType == CurSelcategory;
            }
            return result;
        }

        private bool FilterByChoseTradeAccountInfo(OrderEntity orderEntity)
        {
            // Every order passes when no account is chosen. Otherwise the chosen entity's
            // TradeAccount is compared with the order's tradeAcc by Equals.
            bool result = true;
            if (ChoseTradeAccountInfo == null)
            {
                return result;
            }
            if (!ChoseTradeAccountInfo.TradeAccountEntity.TradeAccount.Equals(orderEntity.Order.tradeAcc))
            {
                result = false;
            }
            return result;
        }

        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            // After the base handling, the view is also asked to zoom its window.
            view.ZoomWindow(true);
        }
        /// <summary>
        /// 资金账户
        /// </summary>
        public void GetOrderCapitalAccount()
        {
            // Syncs the account choices with the shared orders in three steps. First it makes sure
            // a "全部" entry exists at the front, then adds each non-empty tradeId not yet listed,
            // then drops entries that no current order uses while keeping "全部". When there are no
            // orders, the list keeps its old entries.
            if (CapitalOrderList == null)
            {
                CapitalOrderList = new ObservableCollection<string>();
                CapitalOrderList.Add("全部");
            }
            else
            {
                // The comparison uses Trim, so a padded "全部" also counts as present.
                var tem = CapitalOrderList.Where(item => item.Trim() == "全部");
                if (tem == null || tem.Count() <= 0)
                {
                    CapitalOrderList.Insert(0, "全部");
                }
            }
            LockableCollection<OrderEntity> TempentityList = LoadOrderData();
            if (TempentityList == null || TempentityList.Count <= 0)
            {
                return;
            }
            foreach (var ps in TempentityList)
            {
                if (!string.IsNullOrEmpty(ps.Order.tradeAcc.tradeId))
                {
                    var tempAAccount = CapitalOrderList.Where(item => item == ps.Order.tradeAcc.tradeId);
                    if (tempAAccount == null || tempAAccount.Count() <= 0)
                    {
                        CapitalOrderList.Add(ps.Order.tradeAcc.tradeId);
                    }
                }
            }
            // The loop walks backward so that RemoveAt does not shift entries still waiting to be
            // checked.
            for (int i = CapitalOrderList.Count - 1; i >= 0; i--)
            {
                bool isHas = false;
                foreach (var order in TempentityList)
                {
                    string codeType = ContractPropertyEntity.GetCodeType(order.Order.codeId.code);
                    if (CapitalOrderList[i] == order.Order.tradeAcc.tradeId || CapitalOrderList[i].Trim() == "全部")
                    {
                        isHas = true;
                        break;
                    }
                }
                if (!isHas)
                {
                    CapitalOrderList.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// 商品类型列表
        /// </summary>
        public void GetOrderCategoryList()
        {
            // Syncs the category choices the same way. It returns unchanged when
            // ContractPropertyData has no categories, keeps an empty-ID "全部" entry first, adds
            // categories used by orders, and then drops categories no order uses.
            var categoryList = ContractPropertyData.GetCategoryList();
            if (categoryList == null || categoryList.Count <= 0)
            {
                return;
            }
            if (CategorylOrderList == null)
            {
                CategorylOrderList = new ObservableCollection<CategoryEntity>();
                CategorylOrderList.Add(new CategoryEntity() { CategoryID = string.Empty, Category = "全部" });
            }
            else
            {
                var tem = CategorylOrderList.Where(item => item.CategoryID.Trim() == string.Empty);
                if (tem == null || tem.Count() <= 0)
                {
                    CategorylOrderList.Insert(0, new CategoryEntity() { CategoryID = string.Empty, Category = "全部" });
                }
            }

            LockableCollection<OrderEntity> TempentityList = LoadOrderData();
            if (TempentityList == null || TempentityList.Count <= 0)
            {
                return;
            }
            foreach (var item in TempentityList)
            {
                string codeType = ContractPropertyEntity.GetCodeType(item.Order.codeId.code);
                if (!string.IsNullOrEmpty(codeType))
                {
                    var temp = CategorylOrderList.Where(it => it.CategoryID == codeType);
                    if (temp == null || temp.Count() <= 0)
                    {
                        // A category is added only if it also appears in the known category list,
                        // and the entity from that list is the one added. Order codes with unknown
                        // categories are not offered.
                        var tempExist = categoryList.Where(ct => ct.CategoryID == codeType);
                        if (tempExist != null && tempExist.Count() > 0)
                        {
                            CategorylOrderList.Add(tempExist.FirstOrDefault());
                        }

                    }
                }
            }


            // The loop walks backward so RemoveAt is safe for the remaining indexes. The empty-ID
            // entry is always kept.
            for (int i = CategorylOrderList.Count - 1; i >= 0; i--)
            {
                bool isHas = false;
                foreach (var item in TempentityList)
                {
                    string codeType = ContractPropertyEntity.GetCodeType(item.Order.codeId.code);
                    if (CategorylOrderList[i].CategoryID == codeType || string.IsNullOrEmpty(CategorylOrderList[i].CategoryID))
                    {
                        isHas = true;
                        break;
                    }
                }
                if (!isHas)
                {
                    CategorylOrderList.RemoveAt(i);
                }
            }
        }
    }
}
