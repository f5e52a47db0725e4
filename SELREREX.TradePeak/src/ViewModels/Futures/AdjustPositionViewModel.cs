/*
 * Keeps a filtered view of futures positions for the accounts and contracts the user has ticked,
 * plus one summed row over the shown positions. On construction it clones the data center's trade
 * accounts and ticks every account, builds the contract list from positions on those accounts,
 * ticks every contract, and then filters the positions. After that it follows the data center's
 * account and position change events, which are queued on the UI dispatcher. Ticking commands
 * rebuild selectedTradeAccList or selectedCPEntityList from the IsChecked flags and then call
 * FilterPositionList. Cleanup must run to drop the two event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// 调仓管理的视图模型。
    /// </summary>
    public class AdjustPositionViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// 全部登录用户数据。
        /// </summary>
        private List<TradeUserEntity> tradeUserEntityList;

        /// <summary>
        /// 交易账号集合。
        /// </summary>
        private List<TradeAccountEntity> tradeAccList = new List<TradeAccountEntity>();

        /// <summary>
        /// 选中的交易账号。
        /// （注：为了引用筛选过后的数据，所以直接使用TB.TradePeak.Entity.TradeAccountEntity。如果使用克隆数据则引用不是筛选过后的数据。）
        /// </summary>
        private readonly List<TradeAccountEntity> selectedTradeAccList = new List<TradeAccountEntity>();

        /// <summary>
        /// 选中的合约编码。
        /// （注：为了引用筛选过后的数据，所以直接使用TB.TradePeak.Entity.ContractPropertyEntity。如果使用克隆数据则引用不是筛选过后的数据。）
        /// </summary>
        private readonly List<ContractPropertyEntity> selectedCPEntityList = new List<ContractPropertyEntity>();

        /// <summary>
        /// 合约列表。
        /// </summary>
        private ObservableCollection<ContractPropertyEntity> contractPropertyList = new ObservableCollection<ContractPropertyEntity>();

        /// <summary>
        /// GetContractPropertyList rebuilds this list from positions on the selected accounts. Its
        /// backing field is also the lock taken when the selected contracts are rebuilt and when
        /// the list itself is rebuilt.
        /// </summary>
        public ObservableCollection<ContractPropertyEntity> ContractPropertyList
        {
            get { return contractPropertyList; }
        }

        /// <summary>
        /// 全选交易账号命令。
        /// </summary>
        private RelayCommand<object> checkAllTradeAccountCmd;

        public RelayCommand<object> CheckAllTradeAccountCmd
        {
            get
            {
                // Created on first access and reused. The parameter is either a bool, which is
                // applied to every account, or a two-item list of a login user name and a bool,
                // which is applied only to that user's accounts.
                return checkAllTradeAccountCmd ?? (checkAllTradeAccountCmd = new RelayCommand<object>(CheckAllTradeAccountCmdExecute));
            }
        }

        /// <summary>
        /// 选择交易账号命令。
        /// </summary>
        private RelayCommand checkTradeAccountCmd;

        public RelayCommand CheckTradeAccountCmd
        {
            get
            {
                // Takes no parameter: it reads the IsChecked flags already set on the account
                // entities.
                return checkTradeAccountCmd ?? (checkTradeAccountCmd = new RelayCommand(CheckTradeAccountCmdExecute));
            }
        }

        /// <summary>
        /// 选择合约编号命令。
        /// </summary>
        private RelayCommand checkCPEntityCmd;

        public RelayCommand CheckCPEntityCmd
        {
            get
            {
                // Takes no parameter: it reads the IsChecked flags already set on the contract
                // entities.
                return checkCPEntityCmd ?? (checkCPEntityCmd = new RelayCommand(CheckCPEntityCmdExecute));
            }
        }

        /// <summary>
        /// 全选合约编号命令。
        /// </summary>
        private RelayCommand<object> checkAllCPEntityCmd;

        public RelayCommand<object> CheckAllCPEntityCmd
        {
            get
            {
                // The parameter is formatted to text and parsed as a bool, so any value that does
                // not parse, null included, unticks every contract.
                return checkAllCPEntityCmd ?? (checkAllCPEntityCmd = new RelayCommand<object>(CheckAllCPEntityCmdExecute));
            }
        }

        #region 实体集合

        /// <summary>
        /// 交易账号数据集合。
        /// </summary>
        private ObservableCollection<TradeAccountInfo> tradeAccountInfoList;
        /// <summary>
        /// The getter creates an empty collection on first read, so readers never get null. The
        /// setter swaps the whole collection and raises a change notification.
        /// </summary>
        public ObservableCollection<TradeAccountInfo> TradeAccountInfoList
        {
            get { return tradeAccountInfoList ?? (tradeAccountInfoList = new ObservableCollection<TradeAccountInfo>()); }
            set
            {
                tradeAccountInfoList = value;
                RaisePropertyChanged(() => TradeAccountInfoList);
            }
        }

        /// <summary>
        /// 订单数据集合。
        /// </summary>
        private ObservableCollection<OrderEntity> orderEntityList;
        public ObservableCollection<OrderEntity> OrderEntityList
        {
            get { return orderEntityList ?? (orderEntityList = new ObservableCollection<OrderEntity>()); }
            set
            {
                orderEntityList = value;
                RaisePropertyChanged(() => OrderEntityList);
            }
        }

        /// <summary>
        /// 持仓汇总实体。
        /// </summary>
        private PositionSizeEntity pseSummaries = new PositionSizeEntity();

        /// <summary>
        /// 持仓集合。
        /// </summary>
        private ObservableCollection<PositionSizeEntity> positionSizeList;
        /// <summary>
        /// FilterPositionList replaces this collection wholesale, while the position event path
        /// inserts, updates or removes single entries in it.
        /// </summary>
        public ObservableCollection<PositionSizeEntity> PositionSizeList
        {
            get { return positionSizeList ?? (positionSizeList = new ObservableCollection<PositionSizeEntity>()); }
            set
            {
                positionSizeList = value;
                RaisePropertyChanged(() => PositionSizeList);
            }
        }

        /// <summary>
        /// 是否显示统计信息。
        /// </summary>
        private bool showSummaries;
        /// <summary>
        /// UpdateSummaries sets this to true only when the summed list had entries, so an empty
        /// filter result hides the zero row.
        /// </summary>
        public bool ShowSummaries
        {
            get { return showSummaries; }
            set
            {
                showSummaries = value;
                RaisePropertyChanged(() => ShowSummaries);
            }
        }

        /// <summary>
        /// 持仓统计汇总集合。
        /// </summary>
        private ObservableCollection<PositionSizeEntity> positionSizeSummaries;
        /// <summary>
        /// UpdateSummaries leaves exactly one entry here, the reused pseSummaries object.
        /// </summary>
        public ObservableCollection<PositionSizeEntity> PositionSizeSummaries
        {
            get
            {
                if (positionSizeSummaries == null)
                {
                    positionSizeSummaries = new ObservableCollection<PositionSizeEntity>();
                }

                return positionSizeSummaries;
            }
            set
            {
                positionSizeSummaries = value;
                RaisePropertyChanged(() => PositionSizeSummaries);
            }
        }

        #endregion
        #region 构造函数

        /// <summary>
        /// 初始化：交易账号、持仓、合约属性。
        /// </summary>
        public AdjustPositionViewModel()
        {
            // The initial load runs before the two subscriptions below, so the change handlers are
            // attached only once the account, contract and position lists exist.
            LoadInitData();

            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged += TradeAccountData_TradeAccountDataChanged;
            DataManager.Instance.DataCenter.PsData.PositionSizeDataChanged += PsData_PositionSizeDataChanged;
        }

        #endregion
        #region Cleanup

        /// <summary>
        /// 清除资源。
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            // DataManager.Instance holds these handlers. Without detaching them, this view model
            // stays referenced by the data center and keeps reacting to changes.
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged -= TradeAccountData_TradeAccountDataChanged;
            DataManager.Instance.DataCenter.PsData.PositionSizeDataChanged -= PsData_PositionSizeDataChanged;
        }

        #endregion
        #region 命令实现

        /// <summary>
        /// 全选交易账号命令实现。
        /// </summary>
        private void CheckAllTradeAccountCmdExecute(object parameters)
        {
            bool bln;

            // A boxed bool matches bool?. Null does not match, so it falls through to the list
            // branch, where the as-cast yields null and the command returns.
            if (parameters is bool?)
            {
                // The value is formatted and parsed, so true/false land in bln; a failed parse
                // leaves bln false.
                bool.TryParse(string.Format("{0}", parameters), out bln);
                foreach (TradeAccountInfo tradeAccountInfo in TradeAccountInfoList)
                {
                    tradeAccountInfo.TradeAccountEntity.IsChecked = bln;
                }
            }
            else
            {
                // The list form carries the login user name at index 0 and the tick state at index
                // 1; a list with fewer than two items is ignored.
                List<object> paramList = parameters as List<object>;

                if (paramList == null || paramList.Count < 2)
                {
                    return;
                }

                string logUser = string.Format("{0}", paramList[0]);
                bool.TryParse(string.Format("{0}", paramList[1]), out bln);

                foreach (TradeAccountInfo tradeAccountInfo in TradeAccountInfoList)
                {
                    // Rows not yet linked to a trade user are skipped. Only rows whose user's
                    // logInUser equals the given name change, e.g. ["u1", true] ticks just the
                    // accounts grouped under u1.
                    if (tradeAccountInfo.TradeUserEntity != null && tradeAccountInfo.TradeUserEntity.TradeUser.logInUser.Equals(logUser))
                    {
                        tradeAccountInfo.TradeAccountEntity.IsChecked = bln;
                    }
                }
            }

            // Rebuilding the selection afterwards is what makes the new tick states affect the
            // shown positions.
            CheckTradeAccountCmdExecute();
        }

        /// <summary>
        /// 选择交易账号命令实现。
        /// </summary>
        private void CheckTradeAccountCmdExecute()
        {
            // The selection is rebuilt from scratch on each call, so afterwards it mirrors the
            // IsChecked flags of TradeAccountInfoList and holds the very entity objects stored
            // there.
            selectedTradeAccList.Clear();

            foreach (TradeAccountInfo tai in TradeAccountInfoList)
            {
                if (tai.TradeAccountEntity.IsChecked)
                {
                    selectedTradeAccList.Add(tai.TradeAccountEntity);
                }
            }

            // With no account ticked, every position fails the account filter and the position
            // list becomes empty.
            FilterPositionList();
        }

        /// <summary>
        /// 选择合约命令实现。
        /// </summary>
        private void CheckCPEntityCmdExecute()
        {
            selectedCPEntityList.Clear();

            // This lock pairs with the one in GetContractPropertyList, which adds and removes
            // contracts in the same list.
            lock (contractPropertyList)
            {
                foreach (ContractPropertyEntity cpe in ContractPropertyList)
                {
                    if (cpe.IsChecked)
                    {
                        selectedCPEntityList.Add(cpe);
                    }
                }
            }

            FilterPositionList();
        }

        /// <summary>
        /// 全选合约命令实现。
        /// </summary>
        private void CheckAllCPEntityCmdExecute(object parameters)
        {
            bool bln;
            bool.TryParse(string.Format("{0}", parameters), out bln);

            foreach (ContractPropertyEntity cpe in ContractPropertyList)
            {
                cpe.IsChecked = bln;
            }

            // Rebuilding the selection is what lets the new tick states reach the position filter.
            CheckCPEntityCmdExecute();
        }

        #endregion
        #region 初始化数据

        /// <summary>
        /// 初始化：交易账号、持仓、合约属性。
        /// </summary>
        private void LoadInitData()
        {
            // Both lists are read from the data center. Each account is cloned below, and the
            // clone, not the shared entity, is ticked and kept.
            tradeUserEntityList = DataManager.Instance.DataCenter.TradeUserData.TradeUserEntityList;
            List<TradeAccountEntity> tradeAccountList = DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList;

            for (int i = 0; i < tradeAccountList.Count; i++)
            {
                // Every account starts ticked and selected, so the first filter shows the
                // positions of all accounts.
                TradeAccountEntity entity = (TradeAccountEntity)tradeAccountList[i].Clone();
                entity.IsChecked = true;
                tradeAccList.Add(entity);
                selectedTradeAccList.Add(entity);
            }

            // Each clone becomes one TradeAccountInfo row. RefreshTradeAccountData regroups the
            // whole list on every call, so this loop regroups once per account.
            for (int i = 0; i < tradeAccList.Count; i++)
            {
                RefreshTradeAccountData(tradeAccList[i]);
            }

            // GetContractPropertyList reads selectedTradeAccList, so it must run after the loop
            // above has filled it; it lists only contracts that have positions on those accounts.
            GetContractPropertyList();
            // Every listed contract is then ticked and selected. FilterHandler only asks whether
            // any selected contract matches, so an entity that GetContractPropertyList already
            // selected and that appears twice has no effect.
            foreach (ContractPropertyEntity cpe in ContractPropertyList)
            {
                cpe.IsChecked = true;
                selectedCPEntityList.Add(cpe);
            }
            
            // Filtering runs last, when both selections are complete.
            FilterPositionList();
        }

        /// <summary>
        /// 装载持仓数据。
        /// </summary>
        private ObservableCollection<PositionSizeEntity> LoadPositionData()
        {
            // Copies the data center's position list into a new collection so filtering can remove
            // items without changing the shared list; the entries are the same PositionSizeEntity
            // objects.
            List<PositionSizeEntity> positionList = new List<PositionSizeEntity>();
            List<PositionSizeEntity> psList = DataManager.Instance.DataCenter.PsData.PositionList;

            for (int i = 0; i < psList.Count; i++)
            {
                positionList.Add(psList[i]);
            }

            return new ObservableCollection<PositionSizeEntity>(positionList);
        }

        /// <summary>
        /// 装载交易账户列表
        /// </summary>
        /// <param name="tradeAccountInfos"></param>
        private void LoadTradeAccInfoData(ObservableCollection<TradeAccountInfo> tradeAccountInfos)
        {
            // Links each row to the trade user whose accountIndex equals the account's userId. If
            // several users match, the last one in tradeUserEntityList wins; with no match the row
            // keeps whatever TradeUserEntity it had.
            for (int i = 0; i < tradeAccountInfos.Count; i++)
            {
                TradeAccountInfo taInfo = tradeAccountInfos[i];

                for (int j = 0; j < tradeUserEntityList.Count; j++)
                {
                    if (tradeUserEntityList[j].TradeUser.accountIndex.Equals(taInfo.TradeAccountEntity.TradeAccount.userId))
                    {
                        taInfo.TradeUserEntity = tradeUserEntityList[j];
                    }
                }
            }

            // Groups the default view of the collection by the login user's name. Clearing the
            // descriptions first keeps repeated calls from stacking them.
            ICollectionView taView = CollectionViewSource.GetDefaultView(tradeAccountInfoList);
            taView.GroupDescriptions.Clear();
            taView.GroupDescriptions.Add(new PropertyGroupDescription("TradeUserEntity.TradeUser.logInUser"));

            for (int i = 0; i < taView.Groups.Count; i++)
            {
                if (taView.Groups[i] is CollectionViewGroup)
                {
                    CollectionViewGroup cvGroup = (CollectionViewGroup)taView.Groups[i];
                    // IsSingle is set to true when the group holds more than one account. Two
                    // accounts under one login both get true, and a lone account gets false.
                    bool isSingle = cvGroup.Items.Count > 1;
                    List<TradeAccountInfo> taInfos = cvGroup.Items.Cast<TradeAccountInfo>().ToList();

                    foreach (TradeAccountInfo taInfo in taInfos)
                    {
                        taInfo.TradeAccountEntity.IsSingle = isSingle;
                    }
                }
            }
        }

        #endregion
        #region 刷新数据

        /// <summary>
        /// 刷新交易账号数据。
        /// </summary>
        private void RefreshTradeAccountData(TradeAccountEntity tradeAccountEntity, bool isRemove = false)
        {
            // Rows are matched by TradeAccount equality. With isRemove the matching row is
            // dropped. Otherwise the incoming entity replaces the row's entity but inherits its
            // IsChecked, so an account already shown keeps its tick state and only a new account
            // arrives ticked.
            bool isExist = false;

            for (int i = 0; i < TradeAccountInfoList.Count; i++)
            {
                TradeAccountInfo taInfo = TradeAccountInfoList[i];

                if (taInfo.TradeAccountEntity.TradeAccount.Equals(tradeAccountEntity.TradeAccount))
                {
                    isExist = true;

                    if (isRemove)
                    {
                        TradeAccountInfoList.Remove(taInfo);
                    }
                    else
                    {
                        tradeAccountEntity.IsChecked = taInfo.TradeAccountEntity.IsChecked;
                        taInfo.TradeAccountEntity = tradeAccountEntity;
                    }
                }
            }

            if (!isExist)
            {
                TradeAccountInfoList.Add(new TradeAccountInfo { TradeAccountEntity = tradeAccountEntity });
            }

            // Regrouping runs after every add, replace or removal, so the user links and IsSingle
            // follow the current rows.
            LoadTradeAccInfoData(TradeAccountInfoList);
        }

        /// <summary>
        /// 刷新订单数据。
        /// </summary>
        /// <param name="orderEntity"></param>
        /// <param name="isRemove"></param>
        private void RefreshOrderData(OrderEntity orderEntity, bool isRemove = false)
        {
            bool bln = FilterHandler(orderEntity);
            bool isExist = false;

            for (int i = 0; i < OrderEntityList.Count; i++)
            {
                OrderEntity oe = OrderEntityList[i];

                if (oe.Order.Identical(orderEntity.Order))
                {
                    if (isRemove || !bln)
                    {
                        OrderEntityList.Remove(oe);
                        GetContractPropertyList();
                    }
                    else
                    {
                        OrderEntityList[i] = orderEntity;
                    }

                    isExist = true;
                    break;
                }
            }

            if (!isExist)
            {
                if (bln)
                {
                    OrderEntityList.Add(orderEntity);
                    GetContractPropertyList();
                }
            }
        }

        /// <summary>
        /// 刷新统计信息。
        /// </summary>
        private void UpdateSummaries(List<PositionSizeEntity> summaryList)
        {
            // A null list leaves the previous totals and ShowSummaries unchanged.
            if (summaryList == null)
            {
                return;
            }

            // pseSummaries is one reused object, so each field is zeroed before summing; otherwise
            // totals would accumulate across calls.
            pseSummaries.PositionSizeInfo.holdProfit = 0;
            pseSummaries.PositionSizeInfo.totalPosition = 0;
            pseSummaries.PositionSizeInfo.netPosition = 0;
            pseSummaries.PositionSizeInfo.netMarketValue = 0;
            pseSummaries.PositionSizeInfo.netLever = 0;
            pseSummaries.PositionSizeInfo.netAbsLever = 0;
            pseSummaries.PositionSizeInfo.totalLever = 0;
            pseSummaries.PositionSizeInfo.Long.total = 0;
            pseSummaries.PositionSizeInfo.Long.marketValue = 0;
            pseSummaries.PositionSizeInfo.Long.lever = 0;
            pseSummaries.PositionSizeInfo.Long.profit = 0;
            pseSummaries.PositionSizeInfo.Short.total = 0;
            pseSummaries.PositionSizeInfo.Short.marketValue = 0;
            pseSummaries.PositionSizeInfo.Short.lever = 0;
            pseSummaries.PositionSizeInfo.Short.profit = 0;

            // Each field is a plain sum over the list, leverage included. For example,
            // totalPosition 3 and 5 give 8, and Long.profit 100 and -40 give 60.
            foreach (var ps in summaryList)
            {
                pseSummaries.PositionSizeInfo.holdProfit += ps.PositionSizeInfo.holdProfit;
                pseSummaries.PositionSizeInfo.totalPosition += ps.PositionSizeInfo.totalPosition;
                pseSummaries.PositionSizeInfo.netPosition += ps.PositionSizeInfo.netPosition;
                pseSummaries.PositionSizeInfo.netMarketValue += ps.PositionSizeInfo.netMarketValue;
                pseSummaries.PositionSizeInfo.netLever += ps.PositionSizeInfo.netLever;
                pseSummaries.PositionSizeInfo.netAbsLever += ps.PositionSizeInfo.netAbsLever;
                pseSummaries.PositionSizeInfo.totalLever += ps.PositionSizeInfo.totalLever;

                pseSummaries.PositionSizeInfo.Long.total += ps.PositionSizeInfo.Long.total;
                pseSummaries.PositionSizeInfo.Long.marketValue += ps.PositionSizeInfo.Long.marketValue;
                pseSummaries.PositionSizeInfo.Long.lever += ps.PositionSizeInfo.Long.lever;
                pseSummaries.PositionSizeInfo.Long.profit += ps.PositionSizeInfo.Long.profit;

                pseSummaries.PositionSizeInfo.Short.total += ps.PositionSizeInfo.Short.total;
                pseSummaries.PositionSizeInfo.Short.marketValue += ps.PositionSizeInfo.Short.marketValue;
                pseSummaries.PositionSizeInfo.Short.lever += ps.PositionSizeInfo.Short.lever;
                pseSummaries.PositionSizeInfo.Short.profit += ps.PositionSizeInfo.Short.profit;
            }

            // Clearing and re-adding the same object makes the collection raise change events, so
            // the summary row is redrawn with the new totals.
            PositionSizeSummaries.Clear();
            PositionSizeSummaries.Add(pseSummaries);
            ShowSummaries = summaryList.Count > 0;
        }

        /// <summary>
        /// 改变持仓过滤条件
        /// </summary>
        /// <param name="oe"></param>
        /// <returns></returns>
        private bool FilterPositionHandler(object oe)
        {
            // Applies the ganged message from the base class. With no message or no account list,
            // every position passes; otherwise the position's tradeAcc must equal one of the
            // message's accounts. Only RefreshPositionData uses this check.
            bool bln = true;

            GangedMsg ganged = GetGangedMsg();

            PositionSizeEntity psEntity = (PositionSizeEntity)oe;
            if (ganged != null && ganged.TradeAccounts != null)
            {
                bln = ganged.TradeAccounts.Any(o => o.TradeAccount.Equals(psEntity.PositionSizeInfo.tradeAcc));
            }

            return bln;
        }

        /// <summary>
        /// 刷新资持仓数据。
        /// </summary>
        /// <param name="pse"></param>
        /// <param name="isRemove"></param>
        private void RefreshPositionData(PositionSizeEntity pse, bool isRemove)
        {
            // A position passes when the ganged filter and the selected accounts accept it and no
            // unticked contract has the same code. A contract missing from the list does not block
            // it, unlike FilterHandler, which needs a selected contract with that code.
            bool bln = FilterPositionHandler(pse) && FilterPositionWithoutCodeID(pse)
                && !ContractPropertyList.Any(c => !c.IsChecked && c.ContractProperty.codeId.code.Equals(pse.PositionSizeInfo.codeId.code));
            bool isExist = false;

            for (int i = 0; i < PositionSizeList.Count; i++)
            {
                // The existing entry is found with Identical, and the loop stops at the first one.
                // It is dropped when removal is asked for or it no longer passes; otherwise its
                // PositionSizeInfo is overwritten in place, keeping the same entity object in the
                // list.
                if (PositionSizeList[i].PositionSizeInfo.Identical(pse.PositionSizeInfo))
                {
                    if (isRemove || !bln)
                    {
                        PositionSizeList.Remove(PositionSizeList[i]);
                    }
                    else
                    {
                        PositionSizeList[i].PositionSizeInfo = pse.PositionSizeInfo;
                    }

                    isExist = true;
                    break;
                }
            }

            if (!isExist)
            {
                if (bln)
                {
                    // New passing positions go to the top, and the contract list is rebuilt
                    // because the position may bring a contract not yet listed.
                    PositionSizeList.Insert(0, pse);
                    GetContractPropertyList();
                }
            }

            // Totals are recomputed on every event from the whole shown list.
            UpdateSummaries(PositionSizeList.ToList());
        }

        /// <summary>
        /// 删除指定交易账号的持仓数据。
        /// </summary>
        /// <param name="loginId"></param>
        private void DeletePositionSizeDataByUserId(InterLoginId loginId)
        {
            // RemoveAt(i--) steps the index back so the item that slides into slot i is checked
            // too; without it, adjacent matches would be skipped.
            for (int i = 0; i < PositionSizeList.Count; i++)
            {
                if (PositionSizeList[i].PositionSizeInfo.tradeAcc.userId.Equals(loginId))
                {
                    PositionSizeList.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// 获得合约属性数据。
        /// </summary>
        private void GetContractPropertyList()
        {
            // Contracts are derived from positions on the selected accounts without the contract
            // filter, so unticked contracts still appear and can be ticked again.
            ObservableCollection<PositionSizeEntity> psList = LoadPositionData();

            for (int i = 0; i < psList.Count; i++)
            {
                if (!FilterPositionWithoutCodeID(psList[i]))
                {
                    psList.RemoveAt(i);
                    i--;
                }
            }

            List<PositionSizeEntity> positionList = psList.ToList();
            bool isMatch;

            lock (contractPropertyList)
            {
                isMatch = false;
                // The first pass drops contracts that no remaining position matches by full
                // codeId; i-- keeps the index on the item that moved down. Dropped contracts stay
                // in selectedCPEntityList until CheckCPEntityCmdExecute rebuilds it.
                for (int i = 0; i < ContractPropertyList.Count; i++)
                {
                    ContractPropertyEntity cpe = ContractPropertyList[i];
                    isMatch = positionList.Any(positionSizeEntity => cpe.ContractProperty.codeId.Equals(positionSizeEntity.PositionSizeInfo.codeId));

                    if (!isMatch)
                    {
                        ContractPropertyList.Remove(cpe);
                        i--;
                    }
                }

                // The second pass adds, for each position whose codeId is not yet listed, the data
                // center's contract entity looked up by code; the inner search stops at the first
                // match.
                for (int i = 0; i < positionList.Count; i++)
                {
                    PositionSizeEntity pse = positionList[i];

                    isMatch = false;
                    foreach (ContractPropertyEntity contractProperty in ContractPropertyList)
                    {
                        CodeID codeID = contractProperty.ContractProperty.codeId;

                        if (codeID.Equals(pse.PositionSizeInfo.codeId))
                        {
                            isMatch = true;
                            break;
                        }
                    }

                    if (!isMatch)
                    {
                        // Contracts added here come in ticked and are put into
                        // selectedCPEntityList, so their positions stay shown when filtered.
                        ContractPropertyEntity cpe = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(pse.PositionSizeInfo.codeId.code);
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
        #region 事件

        private void TradeAccountData_TradeAccountDataChanged(object sender, TradeAccountArgs e)
        {
            // BeginInvoke queues the update on the application dispatcher and returns at once, so
            // the bound collections are changed on the dispatcher's thread whatever thread raised
            // the event.
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                TradeAccountEntity entity = (TradeAccountEntity)e.TradeAccountEntity.Clone();
                entity.IsChecked = true;
                // A ticked clone is passed in, but RefreshTradeAccountData keeps the existing
                // row's tick for known accounts. The selection is then rebuilt so an added or
                // removed account takes effect in the position filter.
                RefreshTradeAccountData(entity, e.Action == DataCollectionChangedAction.Remove);
                CheckTradeAccountCmdExecute();
            }));
        }

        private void PsData_PositionSizeDataChanged(object sender, PositionSizeDataArgs e)
        {
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Each event refreshes a single position rather than refiltering the whole list.
                RefreshPositionData(e.PsEntity, e.Action == DataCollectionChangedAction.Remove);
            }));
        }

        #endregion

        #region 过滤方法

        /// <summary>
        /// 过滤持仓条目。
        /// </summary>
        private List<PositionSizeEntity> FilterPositionList()
        {
            // Works on a fresh copy and removes failing entries with i--, so the shifted next
            // entry is still checked. It then replaces PositionSizeList in one assignment, so the
            // view gets a single property change. The ganged filter is not applied on this path.
            ObservableCollection<PositionSizeEntity> psList = LoadPositionData();

            for (int i = 0; i < psList.Count; i++)
            {
                if (!FilterHandler(psList[i]))
                {
                    psList.RemoveAt(i);
                    i--;
                }
            }

            PositionSizeList = psList;
            UpdateSummaries(psList.ToList());

            return psList.ToList();
        }

        /// <summary>
        /// 过滤持仓数据的方法。
        /// </summary>
        /// <param name="oe"></param>
        /// <returns></returns>
        private bool FilterHandler(object oe)
        {
            // A position passes only if its account is selected and some selected contract has the
            // same codeId.code. Only the code part is compared, and an empty contract selection
            // rejects every position.
            PositionSizeEntity psEntity = (PositionSizeEntity)oe;

            bool accountIsMatch = FilterPositionWithoutCodeID(oe);
            bool codeIDIsMatch = false;

            foreach (ContractPropertyEntity cpe in selectedCPEntityList)
            {
                CodeID codeID = cpe.ContractProperty.codeId;

                if (codeID.code.Equals(psEntity.PositionSizeInfo.codeId.code))
                {
                    codeIDIsMatch = true;
                }
            }

            return accountIsMatch && codeIDIsMatch;
        }

        /// <summary>
        /// 过滤持仓数据的方法，不包含合约的过滤
        /// </summary>
        /// <param name="oe"></param>
        /// <returns></returns>
        private bool FilterPositionWithoutCodeID(object oe)
        {
            PositionSizeEntity psEntity = (PositionSizeEntity)oe;

            bool bln = false;
            bool userNameIsMatch = false;

            // Returns true when the position's tradeAcc equals the TradeAccount of any selected
            // account; with none selected it returns false.
            foreach (TradeAccountEntity tradeAccountEntity in selectedTradeAccList)
            {
                TradeAccountID tradeAccount = tradeAccountEntity.TradeAccount;
                if (psEntity.PositionSizeInfo.tradeAcc.Equals(tradeAccount))
                {
                    userNameIsMatch = true;
                }
            }

            bool accountIsMatch = userNameIsMatch;
            bln = accountIsMatch;
            return bln;
        }

        #endregion
    }
}
