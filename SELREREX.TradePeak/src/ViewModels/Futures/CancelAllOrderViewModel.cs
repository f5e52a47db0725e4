/*
 * Lets the user choose trade accounts, contracts and buy/sell open/cover combinations, lists the
 * matching orders that are not in a finished status, and sends cancel requests for one order or
 * for every listed order. The choices live in selectedTradeAccList, selectedCPEntityList and
 * OrderFilterCondition. FilterOrderList reads all three to rebuild OrderEntityList from the data
 * centre's orders whenever a choice changes or a cancel succeeds. GetContractPropertyList keeps
 * the contract choices in step with orders that pass the account and direction tests. Data-centre
 * events are run on the dispatcher and patch the account and order lists in place, and Cleanup
 * detaches them.
 */
using System;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using SELREREX.Utility;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Converter;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class CancelAllOrderViewModel : ViewModelCore
    {
        #region Fields

        /// <summary>
        /// Trade users from the data centre; LoadTradeAccInfoData re-reads this before matching
        /// each account to its login user.
        /// </summary>
        private List<TradeUserEntity> tradeUserEntityList;
        private ObservableCollection<TradeAccountInfo> tradeAccountInfoList;
        private LockableCollection<OrderEntity> orderEntityList;
        /// <summary>
        /// Clones of the data centre's accounts, taken once at load; later account events update
        /// TradeAccountInfoList instead of this list.
        /// </summary>
        private List<TradeAccountEntity> tradeAccList = new List<TradeAccountEntity>();
        /// <summary>
        /// Accounts whose IsChecked is true, rebuilt by CheckTradeAccountCmdExecute; an order
        /// passes the filter only if its account equals one of these.
        /// </summary>
        private readonly List<TradeAccountEntity> selectedTradeAccList = new List<TradeAccountEntity>();
        /// <summary>
        /// Checked contracts; FilterHandler keeps an order only when its contract code matches one
        /// of these, so an empty list hides every order.
        /// </summary>
        private readonly List<ContractPropertyEntity> selectedCPEntityList = new List<ContractPropertyEntity>();
        /// <summary>
        /// Contracts that have orders passing the account and direction tests; the instance is also
        /// the lock object used by CheckCPEntityCmdExecute and GetContractPropertyList.
        /// </summary>
        private ObservableCollection<ContractPropertyEntity> contractPropertyList = new ObservableCollection<ContractPropertyEntity>();

        /// <summary>
        /// Direction and position switches read on every filter pass; its properties raise no
        /// change notifications, so toggling one takes effect on the next refilter.
        /// </summary>
        private OrderFilterKey orderFilterCondition = new OrderFilterKey();

        #endregion

        #region Property

        /// <summary>
        /// 交易账户信息列表
        /// </summary>
        public ObservableCollection<TradeAccountInfo> TradeAccountInfoList
        {
            // Created on first read so callers never get null; assigning a new collection notifies
            // bindings.
            get { return tradeAccountInfoList ?? (tradeAccountInfoList = new ObservableCollection<TradeAccountInfo>()); }
            set
            {
                tradeAccountInfoList = value;
                RaisePropertyChanged(() => TradeAccountInfoList);
            }
        }

        /// <summary>
        /// 委托单列表
        /// </summary>
        public LockableCollection<OrderEntity> OrderEntityList
        {
            // FilterOrderList replaces this whole collection on each filter pass, while
            // RefreshOrderData edits the current instance in place.
            get { return orderEntityList ?? (orderEntityList = new LockableCollection<OrderEntity>()); }
            set
            {
                orderEntityList = value;
                RaisePropertyChanged(() => OrderEntityList);
            }
        }

        /// <summary>
        /// 合约属性列表
        /// </summary>
        public ObservableCollection<ContractPropertyEntity> ContractPropertyList
        {
            get { return contractPropertyList; }
        }

        /// <summary>
        /// 过滤选择条件
        /// </summary>
        public OrderFilterKey OrderFilterCondition
        {
            get { return orderFilterCondition; }
            set
            {
                orderFilterCondition = value;
                RaisePropertyChanged(() => OrderFilterCondition);
            }
        }

        #endregion

        #region Command

        private RelayCommand cancelOrderCmd;
        /// <summary>
        /// 撤销已过滤的委托单
        /// </summary>
        public RelayCommand CancelOrderCmd
        {
            get
            {
                // Each command is created on first access and the same instance is returned
                // afterwards.
                return cancelOrderCmd ?? (cancelOrderCmd = new RelayCommand(CancelOrderCmdExecute));
            }
        }

        private RelayCommand<OrderEntity> directCancelOrderCmd;
        /// <summary>
        /// 单个撤单
        /// </summary>
        public RelayCommand<OrderEntity> DirectCancelOrderCmd
        {
            get
            {
                return directCancelOrderCmd ?? (directCancelOrderCmd = new RelayCommand<OrderEntity>(DirectCancelOrderCmdExecute));
            }
        }

        private RelayCommand filterOrderCmd;
        /// <summary>
        /// 过滤查询出委托单列表
        /// </summary>
        public RelayCommand FilterOrderCmd
        {
            get
            {
                return filterOrderCmd ?? (filterOrderCmd = new RelayCommand(FilterOrderCmdExecute));
            }
        }

        private RelayCommand<object> checkAllTradeAccountCmd;
        /// <summary>
        /// 全选/全不选交易账户信息
        /// </summary>
        public RelayCommand<object> CheckAllTradeAccountCmd
        {
            get
            {
                return checkAllTradeAccountCmd ??
                       (checkAllTradeAccountCmd = new RelayCommand<object>(CheckAllTradeAccountCmdExecute));
            }
        }

        private RelayCommand checkTradeAccountCmd;
        /// <summary>
        /// 选中交易账户信息
        /// </summary>
        public RelayCommand CheckTradeAccountCmd
        {
            get
            {
                return checkTradeAccountCmd ?? (checkTradeAccountCmd = new RelayCommand(CheckTradeAccountCmdExecute));
            }
        }

        private RelayCommand checkCPEntityCmd;
        /// <summary>
        /// 选中合约属性
        /// </summary>
        public RelayCommand CheckCPEntityCmd
        {
            get { return checkCPEntityCmd ?? (checkCPEntityCmd = new RelayCommand(CheckCPEntityCmdExecute)); }
        }

        private RelayCommand<object> checkAllCPEntityCmd;
        /// <summary>
        /// 全选/全不选合约属性
        /// </summary>
        public RelayCommand<object> CheckAllCPEntityCmd
        {
            get { return checkAllCPEntityCmd ?? (checkAllCPEntityCmd = new RelayCommand<object>(CheckAllCPEntityCmdExecute)); }
        }

        #endregion

        /// <summary>
        /// Data is loaded before the handlers are attached, so no event reaches the lists while
        /// they are being built.
        /// </summary>
        public CancelAllOrderViewModel()
        {
            LoadInitData();
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged += TradeAccountData_TradeAccountDataChanged;
            DataManager.Instance.DataCenter.OrderData.OrderDataChanged += OrderData_OrderDataChanged;
            DataManager.Instance.DataCenter.OrderData.OrderDataDeleted += OrderData_OrderDataDeleted;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // The handlers hang off a static data centre instance, so they keep this view model
            // referenced until they are removed here.
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged -= TradeAccountData_TradeAccountDataChanged;
            DataManager.Instance.DataCenter.OrderData.OrderDataChanged -= OrderData_OrderDataChanged;
            DataManager.Instance.DataCenter.OrderData.OrderDataDeleted -= OrderData_OrderDataDeleted;
        }

        #region Command Executes

        private void CancelOrderCmdExecute()
        {
            // The returned list is a separate List, so the filter pass run below does not change
            // the sequence being cancelled.
            List<OrderEntity> orderEntities = FilterOrderList();
            // Count with a predicate visits every order, sending one cancel request each and
            // counting the calls that report success; for example five orders with two accepted
            // gives 2.
            int orderEntitiesCount = orderEntities.Count(CancelOrder);
            // The displayed list is rebuilt only when at least one request succeeded.
            if (orderEntitiesCount > 0)
            {
                FilterOrderList();
            }
        }

        private void DirectCancelOrderCmdExecute(OrderEntity orderEntity)
        {
            if (CancelOrder(orderEntity))
            {
                FilterOrderList();
            }
        }

        private void FilterOrderCmdExecute()
        {
            FilterOrderList();
        }

        private void CheckAllTradeAccountCmdExecute(object parameters)
        {
            bool isChecked;

            // A boxed bool applies to every account; a null parameter does not match and ends in
            // the early return below.
            if (parameters is bool?)
            {
                // TryParse reads the formatted "True" or "False"; any other text leaves isChecked
                // false, which unchecks.
                bool.TryParse(string.Format("{0}", parameters), out isChecked);
                foreach (var tradeAccountInfo in TradeAccountInfoList)
                {
                    tradeAccountInfo.TradeAccountEntity.IsChecked = isChecked;
                }
            }
            else
            {
                // Otherwise the parameter must be a list whose first item is the login user and
                // whose second is the checked flag; any other input does nothing.
                var args = parameters as List<object>;
                if (args == null || args.Count < 2)
                {
                    return;
                }
                string tradeUser = string.Format("{0}", args[0]);
                bool.TryParse(string.Format("{0}", args[1]), out isChecked);
                // Only accounts linked to a trade user with that login are changed; accounts
                // without a TradeUserEntity are skipped.
                foreach (var tradeAccountInfo in TradeAccountInfoList.Where(tradeAccountInfo => tradeAccountInfo.TradeUserEntity != null && tradeAccountInfo.TradeUserEntity.TradeUser.logInUser.Equals(tradeUser)))
                {
                    tradeAccountInfo.TradeAccountEntity.IsChecked = isChecked;
                }
            }

            // Ticking boxes alone does not filter; the selected list must be rebuilt and the
            // orders refiltered.
            CheckTradeAccountCmdExecute();
        }

        private void CheckTradeAccountCmdExecute()
        {
            // Rebuilt from scratch so unchecked accounts drop out, in the order of
            // TradeAccountInfoList.
            selectedTradeAccList.Clear();
            foreach (var tradeAccountInfo in TradeAccountInfoList.Where(tradeAccountInfo => tradeAccountInfo.TradeAccountEntity.IsChecked))
            {
                selectedTradeAccList.Add(tradeAccountInfo.TradeAccountEntity);
            }
            FilterOrderList();
        }

        private void CheckCPEntityCmdExecute()
        {
            selectedCPEntityList.Clear();
            // Held under the same lock that GetContractPropertyList takes while editing the
            // contract list.
            lock (contractPropertyList)
            {
                selectedCPEntityList.AddRange(ContractPropertyList.Where(cpEntity => cpEntity.IsChecked));
            }

            FilterOrderList();
        }

        private void CheckAllCPEntityCmdExecute(object parameters)
        {
            bool isChecked;
            // Same parse rule as for accounts: anything other than true or false text unchecks
            // every contract.
            bool.TryParse(string.Format("{0}", parameters), out isChecked);

            foreach (var CpEntity in ContractPropertyList)
            {
                CpEntity.IsChecked = isChecked;
            }
            CheckCPEntityCmdExecute();
        }

        #endregion

        #region 加载数据

        private void LoadInitData()
        {
            GetTradeUserData();
            
            // Every account starts checked and selected, so the first filter pass shows orders
            // from all accounts.
            for (int index = 0; index < DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList.Count; index++)
            {
                var tradeAccEntity = (TradeAccountEntity)DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList[index].Clone();
                tradeAccEntity.IsChecked = true;
                tradeAccList.Add(tradeAccEntity);
                selectedTradeAccList.Add(tradeAccEntity);
            }
            for (int index = 0; index < tradeAccList.Count; index++)
            {
                // Creates one TradeAccountInfo per account; each call also relinks users and
                // regroups the view.
                RefreshTradeAccountData(tradeAccList[index], false);
            }
            // Runs after the selected accounts are filled, because it keeps only contracts whose
            // orders pass the account test.
            GetContractPropertyList();

            // All listed contracts start checked and selected, so the contract test hides no order
            // at first.
            foreach (var cpEntity in ContractPropertyList)
            {
                cpEntity.IsChecked = true;
                selectedCPEntityList.Add(cpEntity);
            }

            FilterOrderList();
        }
        private void GetTradeUserData()
        {
            tradeUserEntityList = DataManager.Instance.DataCenter.TradeUserData.TradeUserEntityList;
        }
        private LockableCollection<OrderEntity> LoadOrderData()
        {
            var oeList = new List<OrderEntity>();
            var list = DataManager.Instance.DataCenter.OrderData.OrderEntityList;
            for (int index = 0; index < list.Count; index++)
            {
                oeList.Add((OrderEntity)list[index].Clone());
            }

            var result = new LockableCollection<OrderEntity>();
            // Assign fills the new collection from the data centre's current order list; callers
            // then remove entries from this collection, not from the data centre's.
            result.Assign(DataManager.Instance.DataCenter.OrderData.OrderEntityList);
            return result;
        }
        private void LoadTradeAccInfoData(ObservableCollection<TradeAccountInfo> tradeAccountInfos)
        {
            GetTradeUserData();
            for (int infoIndex = 0; infoIndex < tradeAccountInfos.Count; infoIndex++)
            {
                var tradeAccountInfo = tradeAccountInfos[infoIndex];
                // An account is linked to the user whose accountIndex equals the account's userId;
                // if several users match, the last one wins.
                for (int index = 0; index < tradeUserEntityList.Count; index++)
                {
                    if (tradeUserEntityList[index].TradeUser.accountIndex.Equals(tradeAccountInfo.TradeAccountEntity.TradeAccount.userId))
                    {
                        tradeAccountInfo.TradeUserEntity = tradeUserEntityList[index];
                        tradeAccountInfo.TradeAccountEntity.Comment = DataManager.Instance.TradeAccountConfig.GetTradeAccountComment(tradeAccountInfo.TradeAccountEntity.TradeAccount);
                    }
                }
            }

            // The default view is the one that bound WPF controls share for this collection, so
            // grouping by login user shows each user's accounts together.
            ICollectionView view = CollectionViewSource.GetDefaultView(tradeAccountInfoList);
            view.GroupDescriptions.Clear();
            view.GroupDescriptions.Add(new PropertyGroupDescription("TradeUserEntity.TradeUser.logInUser"));
            view.Refresh();

            for (int index = 0; index < view.Groups.Count; index++)
            {
                if (view.Groups[index] is CollectionViewGroup)
                {
                    var group = (CollectionViewGroup)view.Groups[index];
                    // IsSingle becomes true when the group holds more than one account and false
                    // for a group of one.
                    var isSingle = group.Items.Count > 1;
                    List<TradeAccountInfo> taInfoList = group.Items.Cast<TradeAccountInfo>().ToList();
                    foreach (var taInfo in taInfoList)
                    {
                        taInfo.TradeAccountEntity.IsSingle = isSingle;
                    }
                }
            }
        }

        #endregion

        #region 处理数据

        private void RefreshTradeAccountData(TradeAccountEntity tradeAccountEntity, bool isRemove = false)
        {
            var isExist = false;
            // Accounts are matched on TradeAccount equality; a match is either removed or replaced
            // by the new entity, which takes over the old IsChecked so a refresh keeps the user's
            // tick.
            for (var index = 0; index < TradeAccountInfoList.Count; index++)
            {
                var TradeAccountInfo = TradeAccountInfoList[index];
                if (TradeAccountInfo.TradeAccountEntity.TradeAccount.Equals(tradeAccountEntity.TradeAccount))
                {
                    isExist = true;
                    if (isRemove)
                        TradeAccountInfoList.Remove(TradeAccountInfo);
                    else
                    {
                        tradeAccountEntity.IsChecked = TradeAccountInfo.TradeAccountEntity.IsChecked;
                        TradeAccountInfo.TradeAccountEntity = tradeAccountEntity;
                    }
                }
            }
            // An account not yet listed is appended without a user; the call below links it.
            if (!isExist)
                TradeAccountInfoList.Add(new TradeAccountInfo { TradeAccountEntity = tradeAccountEntity });

            // Relinks users and regroups every entry, not just the changed one.
            LoadTradeAccInfoData(TradeAccountInfoList);
        }
        private void RefreshOrderData(List<OrderEntity> oeList, bool isRemove = false)
        {
            bool isExists1 = false, isExists2 = false;
            OrderEntityList.BeginUpdate();
            foreach (var orderEntity in oeList)
            {
                // Whether the changed order passes every current test, including the contract
                // code.
                isExists1 = FilterHandler(orderEntity);

                isExists2 = false;
                for (var index = 0; index < OrderEntityList.Count; index++)
                {
                    var oe = OrderEntityList[index];
                    // Orders are matched with Identical. A match that is being removed or no
                    // longer passes is dropped and the contract list rebuilt; otherwise the new
                    // entity replaces it at the same index. For example, a listed order that
                    // became finished fails the status test and is dropped.
                    if (oe.Order.Identical(orderEntity.Order))
                    {
                        if (isRemove || !isExists1)
                        {
                            OrderEntityList.Remove(oe);
                            GetContractPropertyList();
                        }
                        else
                        {
                            OrderEntityList[index] = orderEntity;
                        }
                        isExists2 = true;
                        break;
                    }
                }
                // An order not yet listed is added when it passes the filters, and the contract
                // list is rebuilt to include its contract.
                if (!isExists2 && isExists1)
                {
                    OrderEntityList.Add(orderEntity);
                    GetContractPropertyList();
                }
            }
            OrderEntityList.EndUpdate();
        }

        private void DeleteOrderDataByUserId(InterLoginId loginId)
        {
            // RemoveAt(index--) steps back so the element shifted into the freed slot is examined
            // too; removing index 2 of 5 re-checks the new item at index 2.
            for (int index = 0; index < OrderEntityList.Count; index++)
            {
                var orderEntity = OrderEntityList[index];
                if (orderEntity.Order.tradeAcc.userId.Equals(loginId))
                {
                    OrderEntityList.RemoveAt(index--);
                }
            }
        }

        private void GetContractPropertyList()
        {
            // Starts from all orders rather than the displayed ones, so the contract list ignores
            // the contract selection and an unchecked contract stays listed.
            LockableCollection<OrderEntity> oecList = LoadOrderData();

            bool isExists;
            for (int index = 0; index < oecList.Count; index++)
            {
                if (!FilterHandlerWithoutCodeID(oecList[index]))
                {
                    oecList.RemoveAt(index);
                    index--;
                }
            }

            // Keeps only orders outside FinishedStatus; contracts here are compared on the whole
            // CodeID, while FilterHandler compares only the code.
            var filteredOEList = oecList.Where(orderEntity => !OrderStatusToEnableCancelConverter.FinishedStatus.Contains(orderEntity.Order.status)).ToList();
            lock (contractPropertyList)
            {
                isExists = false;
                // First pass drops contracts that have no remaining order; index-- keeps the loop
                // on the item moved into the freed slot.
                for (int index = 0; index < ContractPropertyList.Count; index++)
                {
                    var cpe = ContractPropertyList[index];
                    isExists = filteredOEList.Any(orderEntity => cpe.ContractProperty.codeId.Equals(orderEntity.Order.codeId));
                    if (!isExists)
                    {
                        ContractPropertyList.Remove(cpe);
                        index--;
                    }
                }

                // Second pass adds a contract for each order whose CodeID is not yet listed,
                // fetched by its code.
                for (int index = 0; index < filteredOEList.Count; index++)
                {
                    var oe = filteredOEList[index];
                    isExists = false;
                    foreach (var cpe in ContractPropertyList)
                    {
                        CodeID codeId = cpe.ContractProperty.codeId;
                        if (codeId.Equals(oe.Order.codeId))
                        {
                            isExists = true;
                            break;
                        }
                    }
                    if (!isExists)
                    {
                        ContractPropertyEntity cpe = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(oe.Order.codeId.code);
                        // Newly seen contracts arrive checked and are added to
                        // selectedCPEntityList, so their orders pass the contract filter.
                        cpe.IsChecked = true;
                        ContractPropertyList.Add(cpe);
                        if (!selectedCPEntityList.Contains(cpe))
                        {
                            selectedCPEntityList.Add(cpe);
                        }
                    }
                }
            }
        }

        #endregion

        #region 事件处理

        private void TradeAccountData_TradeAccountDataChanged(object sender, TradeAccountArgs e)
        {
            // The update is queued asynchronously on the application's dispatcher thread, where
            // the bound collections are changed.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // The entity is cloned and marked checked; for an account already listed
                // RefreshTradeAccountData overwrites the tick with the current one, so only new
                // accounts arrive selected.
                var tradeAccountEntity = (TradeAccountEntity)e.TradeAccountEntity.Clone();
                tradeAccountEntity.IsChecked = true;
                RefreshTradeAccountData(tradeAccountEntity, e.Action == DataCollectionChangedAction.Remove);
                // Rebuilds the selection and refilters, so an added or removed account shows or
                // hides its orders.
                CheckTradeAccountCmdExecute();
            }));
        }
        private void OrderData_OrderDataChanged(object sender, OrderDataArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // A Remove action drops matching orders; any other action updates or adds them
                // according to the filters.
                RefreshOrderData(e.ChangedOEList, e.Action == DataCollectionChangedAction.Remove);
            }));
        }
        private void OrderData_OrderDataDeleted(object sender, TradeUserIndexArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // Drops each listed order whose account userId equals the given login id.
                DeleteOrderDataByUserId(e.LogUserId);
            }));
        }
        #endregion


        /// <summary>
        /// Switches for the four direction and position pairs; all default to true, so every order
        /// type passes until one is turned off.
        /// </summary>
        public class OrderFilterKey
        {
            private bool buyOpen = true;
            public bool BuyOpen
            {
                get { return buyOpen; }
                set { buyOpen = value; }
            }

            private bool buyCover = true;
            public bool BuyCover
            {
                get { return buyCover; }
                set { buyCover = value; }
            }

            private bool sellOpen = true;
            public bool SellOpen
            {
                get { return sellOpen; }
                set { sellOpen = value; }
            }

            private bool sellCover = true;
            public bool SellCover
            {
                get { return sellCover; }
                set { sellCover = value; }
            }
        }

        #region  过滤相关

        /// <summary>
        /// 过滤定单列表
        /// </summary>
        /// <returns>格式化处理后的Order列表</returns>
        private List<OrderEntity> FilterOrderList()
        {
            // Loads a fresh collection of all orders, removes those failing FilterHandler in place
            // (index-- re-checks the shifted item), then publishes it.
            LockableCollection<OrderEntity> oecList = LoadOrderData();

            for (int index = 0; index < oecList.Count; index++)
            {
                if (!FilterHandler(oecList[index]))
                {
                    oecList.RemoveAt(index);
                    index--;
                }
            }

            OrderEntityList = oecList;
            // Returns a List copy, so callers do not hold the published collection.
            return oecList.ToList();
        }

        private bool FilterHandler(object oe)
        {
            OrderEntity orderEntity = (OrderEntity)oe;
            var isExists1 = FilterHandlerWithoutCodeID(oe);

            var isExists2 = false;
            // An order needs both the status, direction and account test and a contract match;
            // only CodeID.code is compared, so any CodeID with the same code matches.
            foreach (var cpEntity in selectedCPEntityList)
            {
                CodeID codeId = cpEntity.ContractProperty.codeId;
                if (codeId.code.Equals(orderEntity.Order.codeId.code))
                {
                    isExists2 = true;
                }
            }
            return isExists1 && isExists2;
        }

        private bool FilterHandlerWithoutCodeID(object oe)
        {
            OrderEntity orderEntity = (OrderEntity)oe;
            // An order whose status is in FinishedStatus is rejected, so only orders outside that
            // set are listed and cancelled; CancelOrder uses the same test.
            var isExists = !OrderStatusToEnableCancelConverter.FinishedStatus.Contains(orderEntity.Order.status);
            if (!isExists)
            {
                return false;
            }

            isExists = false;
            // Each enabled switch ORs in its direction and position pair; with only BuyOpen on, a
            // Sell Open order fails, and with all four off nothing passes.
            if (OrderFilterCondition.BuyOpen)
            {
                isExists = orderEntity.Order.direct == Direct.Buy && orderEntity.Order.psType == PositionType.Open;
            }
            if (OrderFilterCondition.BuyCover)
            {
                isExists = isExists || orderEntity.Order.direct == Direct.Buy && orderEntity.Order.psType == PositionType.Cover;
            }
            if (OrderFilterCondition.SellOpen)
            {
                isExists = isExists || orderEntity.Order.direct == Direct.Sell && orderEntity.Order.psType == PositionType.Open;
            }
            if (OrderFilterCondition.SellCover)
            {
                isExists = isExists || orderEntity.Order.direct == Direct.Sell && orderEntity.Order.psType == PositionType.Cover;
            }

            if (!isExists)
            {
                return false;
            }

            var isExists2 = false;
            // Finally the order's account must equal one of the selected accounts; with none
            // selected every order fails.
            foreach (var tradeAccEntity in selectedTradeAccList)
            {
                if (orderEntity.Order.tradeAcc.Equals(tradeAccEntity.TradeAccount))
                {
                    isExists2 = true;
                }
            }

            isExists = isExists2;

            return isExists;
        }

        #endregion

        #region 撤单

        private bool CancelOrder(OrderEntity orderEntity)
        {
            // Null entries and orders already in a finished status are rejected without sending a
            // request.
            if (orderEntity == null || orderEntity.Order == null)
            {
                return false;
            }

            if (OrderStatusToEnableCancelConverter.FinishedStatus.Contains(orderEntity.Order.status))
            {
                return false;
            }

            // The request identifies the order by its account, contract and local order number.
            var cancelOrder = new CancelOrder
                {
                    tradeAcc = orderEntity.Order.tradeAcc,
                    codeId = orderEntity.Order.codeId,
                    localOrderNo = orderEntity.Order.localOrderNo
                };

            CallResult callResult = DataManager.Instance.TradeCenterClr.ReqCancelOrder(cancelOrder);
            // The call's success flag is what CancelOrderCmdExecute counts and what decides
            // whether the list is rebuilt.
            return callResult.Succcess;
        }

        #endregion
    }
}
