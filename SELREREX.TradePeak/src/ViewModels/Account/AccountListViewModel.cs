/*
 * Keeps a WPF-bound list of trade accounts, each joined with its capital record and its trade
 * user, and keeps the set of checked accounts in step with other linked view models. The
 * constructor loads a snapshot from DataManager's data center and then subscribes to account and
 * capital change events. Each handler queues its work onto the UI dispatcher and routes it into
 * RefreshTradeAccountData, RefreshCapitalData or DeleteCapitalDataByLoginId. Each check-state
 * change goes through SendGangedMsg, which broadcasts the checked accounts, while ReceiveGangedMsg
 * applies selections sent from elsewhere. Cleanup detaches the handlers, and the two converters
 * read the grouping that LoadTradeAccInfoData builds on the list's default view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;

namespace SELREREX.TradePeak.ViewModels.Account
{
    /// <summary>
    /// One row per trade account, with its checked state shared with other view models through the
    /// base class's linked-message calls.
    /// </summary>
    public class AccountListViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// Used both to open child windows, when it also implements IWindowView, and to zoom in
        /// ZoomWindow.
        /// </summary>
        private IUserControl view;
        /// <summary>
        /// Holds the data center's own list, not a copy. It is assigned in LoadInitData and read by
        /// every later join.
        /// </summary>
        private List<CapitalEntity> capitalEntityList;

        /// <summary>
        /// Re-read from the data center by GetTradeUserData at the start of every join, so newly
        /// added users are picked up.
        /// </summary>
        private List<TradeUserEntity> tradeUserEntityList;

        private List<TradeAccountEntity> tradeAccList;

        /// <summary>
        /// The same instance is reused and placed into each outgoing message. A later Clear
        /// therefore also empties the list held by the last message sent.
        /// </summary>
        private readonly List<TradeAccountEntity> selectedTradeAccList = new List<TradeAccountEntity>();

        /// <summary>
        /// Each command below is created on first access and cached, so bindings always get the
        /// same instance.
        /// </summary>
        private RelayCommand<TradeAccountInfo> loginOutCmd;
        public RelayCommand<TradeAccountInfo> LoginOutCmd
        {
            get
            {
                return loginOutCmd ?? (loginOutCmd = new RelayCommand<TradeAccountInfo>(LoginOutCmdExecute));
            }
        }

        private RelayCommand<TradeAccountInfo> showBankFWindowCmd;

        public RelayCommand<TradeAccountInfo> ShowBankFWindowCmd
        {
            get
            {
                return showBankFWindowCmd ??
                       (showBankFWindowCmd = new RelayCommand<TradeAccountInfo>(showBankFWindowCmdExecute));
            }
        }

        private RelayCommand<TradeAccountInfo> showPositionCmd;
        public RelayCommand<TradeAccountInfo> ShowPositionCmd
        {
            get
            {
                return showPositionCmd ?? (showPositionCmd = new RelayCommand<TradeAccountInfo>(ShowPositionExecute));
            }
        }

        private RelayCommand<TradeAccountInfo> showOrderListCmd;
        public RelayCommand<TradeAccountInfo> ShowOrderListCmd
        {
            get
            {
                return showOrderListCmd ?? (showOrderListCmd = new RelayCommand<TradeAccountInfo>(ShowOrderListExecute));
            }
        }

        private RelayCommand<TradeAccountInfo> showTradeListCmd;
        public RelayCommand<TradeAccountInfo> ShowTradeListCmd
        {
            get
            {
                return showTradeListCmd ?? (showTradeListCmd = new RelayCommand<TradeAccountInfo>(ShowTradeListExecute));
            }
        }

        private RelayCommand<TradeAccountInfo> showTriggerOrderCmd;
        public RelayCommand<TradeAccountInfo> ShowTriggerOrderCmd
        {
            get
            {
                return showTriggerOrderCmd ??
                       (showTriggerOrderCmd = new RelayCommand<TradeAccountInfo>(ShowTriggerOrderExecute));
            }
        }

        private RelayCommand<TradeAccountInfo> showModelTradingCmd;
        public RelayCommand<TradeAccountInfo> ShowModelTradingCmd
        {
            get
            {
                return showModelTradingCmd ??
                       (showModelTradingCmd = new RelayCommand<TradeAccountInfo>(ShowModelTradingExecute));
            }
        }

        /// <summary>
        /// Opens the bank window for the row. It does nothing when the row is null or the view
        /// cannot show windows.
        /// </summary>
        private void showBankFWindowCmdExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo != null)
            {
                (view as IWindowView)?.ShowWindows(ViewName.BankFForm,tradeAccountInfo);
            }
        }

        private RelayCommand<TradeAccountInfo> modifyCommentCmd;
        public RelayCommand<TradeAccountInfo> ModifyCommentCmd
        {
            get
            {
                return modifyCommentCmd
                       ?? (modifyCommentCmd = new RelayCommand<TradeAccountInfo>(ModifyCommentCmdExecute));
            }
        }

        private RelayCommand checkTradeAccountCmd;
        public RelayCommand CheckTradeAccountCmd
        {
            get
            {
                return checkTradeAccountCmd
                       ?? (checkTradeAccountCmd = new RelayCommand(CheckTradeAccountCmdExecute));
            }
        }

        private RelayCommand<object> checkAllTradeAccountCmd;
        public RelayCommand<object> CheckAllTradeAccountCmd
        {
            get
            {
                return checkAllTradeAccountCmd
                       ?? (checkAllTradeAccountCmd = new RelayCommand<object>(CheckAllTradeAccountCmdExecute));
            }
        }

        private RelayCommand<TradeAccountInfo> checkSingleTradeAccountCmd;
        public RelayCommand<TradeAccountInfo> CheckSingleTradeAccountCmd
        {
            get
            {
                return checkSingleTradeAccountCmd
                       ?? (checkSingleTradeAccountCmd = new RelayCommand<TradeAccountInfo>(CheckSingleTradeAccountCmdExecute));
            }
        }

        private RelayCommand<TradeAccountInfo> saveCommentCmd;
        public RelayCommand<TradeAccountInfo> SaveCommentCmd
        {
            get
            {
                return saveCommentCmd
                       ?? (saveCommentCmd = new RelayCommand<TradeAccountInfo>(SaveCommentCmdExecute));
            }
        }

        private ObservableCollection<TradeAccountInfo> tradeAccountInfoList = new ObservableCollection<TradeAccountInfo>();

        public ObservableCollection<TradeAccountInfo> TradeAccountInfoList
        {
            get
            {
                return tradeAccountInfoList;
            }
            // Replacing the collection does not move the grouping that LoadTradeAccInfoData set
            // up, because that grouping is on the old collection's default view.
            set
            {
            
                tradeAccountInfoList = value;
                RaisePropertyChanged("TradeAccountInfoList");
            
            }
        }

        #region 构造函数

        /// <summary>
        /// Initializes a new instance of the AccountListViewModel class.
        /// </summary>
        public AccountListViewModel(IUserControl view)
        {
            this.view = view;
            // Loads before subscribing, so the initial snapshot is processed without any event
            // handlers firing into a half-built list.
            LoadInitData();

            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged += TradeAccountData_TradeAccountDataChanged;
            DataManager.Instance.DataCenter.CapitalData.CapitalDataChanged += CapitalData_CapitalDataChanged;
            DataManager.Instance.DataCenter.CapitalData.CapitalDataDeleted += CapitalData_CapitalDataDeleted;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 业务层释放资源操作
        /// </summary>
        public override void Cleanup()
        {
            // Removes the handlers from the DataManager singleton's events; without this, those
            // events keep this instance alive and keep updating it.
            base.Cleanup();
            DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged -= TradeAccountData_TradeAccountDataChanged;
            DataManager.Instance.DataCenter.CapitalData.CapitalDataChanged -= CapitalData_CapitalDataChanged;
            DataManager.Instance.DataCenter.CapitalData.CapitalDataDeleted -= CapitalData_CapitalDataDeleted;
        }

        private void LoginOutCmdExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo != null)
            {
                // The logout runs on a separate task so the UI thread is not held while it
                // completes. The user's accountIndex comes from the TradeUserEntity attached
                // during the join.
                new Task(() =>
                {
                    DataManager.Instance.TradeCenterClr.Logout(tradeAccountInfo.TradeUserEntity.TradeUser.accountIndex);
                     
                }).Start();
            }
        }

        private void ShowBankFWindowCmdExecute()
        {
            Window win = new Window();
           
        }

        /// <summary>
        /// Same pattern as the other Show commands: opens the named window for the row through
        /// IWindowView, and ignores a null row.
        /// </summary>
        private void ShowPositionExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo != null)
            {
                (view as IWindowView)?.ShowWindows(ViewName.ShowPositionForm, tradeAccountInfo);
            }
        }

        private void ShowOrderListExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo != null)
            {
                (view as IWindowView)?.ShowWindows(ViewName.ShowOrderListForm, tradeAccountInfo);
            }
        }

        private void ShowTradeListExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo != null)
            {
                (view as IWindowView)?.ShowWindows(ViewName.ShowTradeListForm, tradeAccountInfo);
            }
        }

        private void ShowTriggerOrderExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo != null)
            {
                (view as IWindowView)?.ShowWindows(ViewName.ShowTriggerOrderForm, tradeAccountInfo);
            }
        }

        private void ShowModelTradingExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo != null)
            {
                (view as IWindowView)?.ShowWindows(ViewName.ShowModelTradingForm, tradeAccountInfo);
            }
        }
        
        /// <summary>
        /// Only unlocks editing. Nothing is saved until SaveCommentCmd runs.
        /// </summary>
        private void ModifyCommentCmdExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo != null)
            {
                tradeAccountInfo.TradeAccountEntity.CommentReadOnly = false;
            }
        }

        /// <summary>
        /// Takes each row's IsChecked as it already stands, broadcasts the checked set and
        /// re-raises the list change.
        /// </summary>
        private void CheckTradeAccountCmdExecute()
        {
            SendGangedMsg();
            
            RefreshBindingData();
        }

        /// <summary>
        /// Accepts two parameter shapes: a boxed bool that sets every row, or a list of [logInUser,
        /// flag] that sets only that user's rows. A null bool? boxes to null, fails the type test
        /// and then the list test, so the method returns without broadcasting.
        /// </summary>
        private void CheckAllTradeAccountCmdExecute(object parameters)
        {
            var isChecked = false;
            if (parameters is bool?)
            {
                // The value is formatted to text and parsed back. For example, true becomes
                // "True", which parses to true; text that does not parse leaves isChecked false.
                bool.TryParse(string.Format("{0}", parameters), out isChecked);
                foreach (TradeAccountInfo tradeAccountInfo in this.TradeAccountInfoList)
                {
                    tradeAccountInfo.TradeAccountEntity.IsChecked = isChecked;
                }
            }
            else
            {
                var list = parameters as List<object>;
                // Lists with fewer than two items are ignored, with no state change and no
                // broadcast.
                if (list == null || list.Count < 2)
                {
                    return;
                }

                var userId = string.Format("{0}", list[0]);
                bool.TryParse(string.Format("{0}", list[1]), out isChecked);
                foreach (TradeAccountInfo tradeAccountInfo in this.TradeAccountInfoList)
                {
                    // Rows that have not yet been joined to a trade user are skipped in this
                    // per-user mode.
                    if (tradeAccountInfo.TradeUserEntity != null && tradeAccountInfo.TradeUserEntity.TradeUser.logInUser.Equals(userId))
                    {
                        tradeAccountInfo.TradeAccountEntity.IsChecked = isChecked;
                    }
                }
            }
            SendGangedMsg();
            
            RefreshBindingData();
        }

        /// <summary>
        /// Works like a radio selection: the clicked account ends up as the only checked row,
        /// matched by TradeAccount equality.
        /// </summary>
        private void CheckSingleTradeAccountCmdExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo == null)
            {
                return;
            }

            foreach (TradeAccountInfo item in this.TradeAccountInfoList)
            {
                item.TradeAccountEntity.IsChecked = item.TradeAccountEntity.TradeAccount.Equals(tradeAccountInfo.TradeAccountEntity.TradeAccount);
            }
            SendGangedMsg();
            RefreshBindingData();
        }

        private void SaveCommentCmdExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo == null)
            {
                return;
            }
            // Relocks the comment before persisting it under the row's TradeAccount key.
            tradeAccountInfo.TradeAccountEntity.CommentReadOnly = true;
            DataManager.Instance.TradeAccountConfig.SetTradeAccountComment(tradeAccountInfo.TradeAccountEntity.TradeAccount, tradeAccountInfo.TradeAccountEntity.Comment);
            
        }

        /// <summary>
        /// Rebuilds selectedTradeAccList from the rows' IsChecked in list order, then sends it as a
        /// TradeAccount-type linked message.
        /// </summary>
        private void SendGangedMsg()
        {
            selectedTradeAccList.Clear();
            foreach (TradeAccountInfo item in this.TradeAccountInfoList)
            {
                if (item.TradeAccountEntity.IsChecked)
                {
                    selectedTradeAccList.Add(item.TradeAccountEntity);
                }
            }
            // The message object comes from the base class; only its account list and type are set
            // here.
            GangedMsg gangedMsg = GetGangedMsg();
            gangedMsg.TradeAccounts = selectedTradeAccList;
            gangedMsg.GangedType = GangedType.TradeAccount;
            base.SendGangedMsg(gangedMsg);
        }

        /// <summary>
        /// Messages of any other linked type are ignored. Incoming selections are applied without
        /// sending a message back.
        /// </summary>
        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            if (gangedMsg.GangedType == GangedType.TradeAccount)
            {
                SetTradeAccounts(gangedMsg.TradeAccounts);
            }
        }

        /// <summary>
        /// A null list leaves the current checks untouched. Otherwise every row is unchecked first,
        /// then the rows whose TradeAccount matches an entry are checked. An account listed twice
        /// is added to selectedTradeAccList twice, and no property change is raised here.
        /// </summary>
        private void SetTradeAccounts(List<TradeAccountEntity> tradeAccounts)
        {
            if (tradeAccounts == null)
            {
                return;
            }
            selectedTradeAccList.Clear();
            foreach (TradeAccountInfo item in this.TradeAccountInfoList)
            {
                item.TradeAccountEntity.IsChecked = false;
                foreach (TradeAccountEntity tradeAccountEntity in tradeAccounts)
                {
                    if (tradeAccountEntity.TradeAccount.Equals(item.TradeAccountEntity.TradeAccount))
                    {
                        item.TradeAccountEntity.IsChecked = true;
                        selectedTradeAccList.Add(item.TradeAccountEntity);
                    }
                }
            }
        }

        /// <summary>
        /// 窗体控制
        /// </summary>
        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            view.ZoomWindow(true);
        }

        /// <summary>
        /// Raises the change for the same collection reference so that bindings on the list
        /// re-evaluate, including the group converters.
        /// </summary>
        private void RefreshBindingData()
        {
            RaisePropertyChanged("TradeAccountInfoList");
        }

        #endregion

        /// <summary>
        /// 加载初始数据化数据
        /// </summary>
        private void LoadInitData()
        {
            // The capital list must be assigned before the loop below, because each
            // RefreshTradeAccountData call runs LoadTradeAccInfoData, which reads
            // capitalEntityList.
            GetTradeUserData();
            capitalEntityList = DataManager.Instance.DataCenter.CapitalData.CapitalList;
            tradeAccList = DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList;
            for (int i = 0; i < tradeAccList.Count; i++)
            {
                // isInitialize suppresses a broadcast for each added account; one broadcast
                // follows after the whole list is loaded. New rows are added checked, so at
                // startup every account is selected.
                RefreshTradeAccountData(tradeAccList[i], false, true);
            }
            SendGangedMsg();
            RefreshBindingData();
            // Attaches capital records by matching TradeAccount. A capital with no matching row is
            // skipped.
            for (int i = 0; i < capitalEntityList.Count; i++)
            {
                RefreshCapitalData(capitalEntityList[i]);
            }
        }

        /// <summary>
        /// 获取交易员
        /// </summary>
        private void GetTradeUserData()
        {
            tradeUserEntityList = DataManager.Instance.DataCenter.TradeUserData.TradeUserEntityList;
        }

        /// <summary>
        /// 加载交易账户业务数据
        /// </summary>
        private void LoadTradeAccInfoData(ObservableCollection<TradeAccountInfo> tradeAccountInfos)
        {
            // Joins every row to its data. Capital matches on TradeAccount, and the trade user
            // matches the user's accountIndex against TradeAccount.userId. If several entries
            // match, the last one in list order wins, and a row with no match keeps its previous
            // value.
            GetTradeUserData();
            for (int i = 0; i < tradeAccountInfos.Count; i++)
            {
                TradeAccountInfo tradAccInfo = tradeAccountInfos[i];
                for (int j = 0; j < capitalEntityList.Count; j++)
                {
                    if (capitalEntityList[j].Capital.tradeAcccount.Equals(tradAccInfo.TradeAccountEntity.TradeAccount))
                    {
                        tradAccInfo.CapitalEntity = capitalEntityList[j];
                    }
                }
                for (int k = 0; k < tradeUserEntityList.Count; k++)
                {
                    if (tradeUserEntityList[k].TradeUser.accountIndex.Equals(tradAccInfo.TradeAccountEntity.TradeAccount.userId))
                    {
                        tradAccInfo.TradeUserEntity = tradeUserEntityList[k];
                    }
                }
            }

            var groupName = "TradeUserEntity.TradeUser.logInUser";
            // This local view is the list's default collection view, not the field; the grouping
            // set here is what the XAML group templates and both converters see.
            ICollectionView view = CollectionViewSource.GetDefaultView(this.tradeAccountInfoList);
            view.GroupDescriptions.Clear();
            // Groups rows by the trade user's login name. Clearing first stops groupings from
            // piling up, because this method runs after every account change.
            view.GroupDescriptions.Add(new PropertyGroupDescription(groupName));
            view.Refresh();
            for (int k = 0; k < view.Groups.Count; k++)
            {
                if (view.Groups[k] is CollectionViewGroup)
                {
                    var group = (CollectionViewGroup)view.Groups[k];
                    // IsSingle is set to whether the group holds more than one row. For example, a
                    // user with two accounts gives both rows true, while a user with one account
                    // gives false.
                    var isSingle = group.Items.Count > 1;
                    var list = group.Items.Cast<TradeAccountInfo>().ToList();
                    foreach (var item in list)
                    {
                        item.TradeAccountEntity.IsSingle = isSingle;
                    }
                }
            }
        }

        /// <summary>
        /// Matches rows by TradeAccount equality. On remove, the matching row is dropped. Otherwise
        /// the incoming entity replaces the row's entity and keeps the row's IsChecked. An unknown
        /// account is appended as a checked row, and outside initialization the new selection is
        /// broadcast. The join and grouping are rebuilt on every path, including removes.
        /// </summary>
        private void RefreshTradeAccountData(TradeAccountEntity tradeAccountEntity, bool isRemove = false, bool isInitialize = false)
        {
            bool isExist = false;
            for (int i = 0; i < TradeAccountInfoList.Count; i++)
            {
                var tradeAccountInfo = TradeAccountInfoList[i];
                if (tradeAccountInfo.TradeAccountEntity.TradeAccount.Equals(tradeAccountEntity.TradeAccount))
                {
                    isExist = true;
                    if (isRemove)
                    {
                        TradeAccountInfoList.Remove(tradeAccountInfo);
                    }
                    else
                    {
                        // The incoming entity's own IsChecked would otherwise overwrite the user's
                        // selection on every data update.
                        tradeAccountEntity.IsChecked = tradeAccountInfo.TradeAccountEntity.IsChecked;
                        tradeAccountInfo.TradeAccountEntity = tradeAccountEntity;
                    }
                }
            }
            if (!isExist && !isRemove)
            {
                TradeAccountInfoList.Add(new TradeAccountInfo()
                    {
                        TradeAccountEntity = tradeAccountEntity
                    });
                tradeAccountEntity.IsChecked = true;
                if (!isInitialize)
                {
                    SendGangedMsg();
                    RefreshBindingData();
                }
            }
            // Runs even when nothing matched and isRemove is true, so the groups and IsSingle
            // flags are recomputed after each call.
            LoadTradeAccInfoData(TradeAccountInfoList);
        }

         

        /// <summary>
        /// A remove replaces the row's capital with a new empty CapitalEntity rather than null, so
        /// bindings on its members still have an object to read.
        /// </summary>
        private void RefreshCapitalData(CapitalEntity capitalEntity, bool isRemove = false)
        {
            if (TradeAccountInfoList == null)
            {
                return;
            }
            // Iterates a snapshot list, while assignments still reach the same row objects.
            var tradeAccountInfoList = this.TradeAccountInfoList.Cast<TradeAccountInfo>().ToList();
            foreach (var tradeAccountInfo in tradeAccountInfoList)
            {
                if (tradeAccountInfo.TradeAccountEntity.TradeAccount.Equals(capitalEntity.Capital.tradeAcccount))
                {
                    tradeAccountInfo.CapitalEntity = isRemove ? new CapitalEntity() : capitalEntity;
                }
            }
        }

        /// <summary>
        /// Removes whole rows, not just their capital, for every row whose capital belongs to the
        /// given login. Rows with no capital attached are kept.
        /// </summary>
        private void DeleteCapitalDataByLoginId(CppBllWrapper.InterLoginId loginId)
        {
            if (TradeAccountInfoList == null)
            {
                return;
            }
            for (int i = 0; i < TradeAccountInfoList.Count; i++)
            {
                if(TradeAccountInfoList[i].CapitalEntity != null && TradeAccountInfoList[i].CapitalEntity.Capital != null)
                {
                    if (TradeAccountInfoList[i].CapitalEntity.Capital.tradeAcccount.userId.Equals(loginId))
                    {
                        // Stepping i back after RemoveAt makes the next pass re-check the row that
                        // shifted into position i.
                        TradeAccountInfoList.RemoveAt(i--);
                    }
                } 
            }
        }

        /// <summary>
        /// Events may arrive off the UI thread, so the work is queued onto the application
        /// dispatcher, where the bound collection may be changed.
        /// </summary>
        private void TradeAccountData_TradeAccountDataChanged(object sender, TradeAccountArgs e)
        {
            App.Current.Dispatcher.BeginInvoke((System.Delegate)new Action(() =>
            {
                // Works on the result of Clone() rather than on the event's entity object. The
                // Remove action is mapped to isRemove; any other action updates or adds.
                TradeAccountEntity tradeAccountEntity = e.TradeAccountEntity.Clone() as TradeAccountEntity;
                RefreshTradeAccountData(tradeAccountEntity, e.Action == DataCollectionChangedAction.Remove);
            }));
        }

        /// <summary>
        /// Dispatched in the same way. Only Remove clears the row's capital; any other action
        /// attaches the incoming capital.
        /// </summary>
        private void CapitalData_CapitalDataChanged(object sender, CapitalDataArgs e)
        {
            App.Current.Dispatcher.BeginInvoke((System.Delegate)new Action(() =>
            {
                RefreshCapitalData(e.CapitalEntity, e.Action == DataCollectionChangedAction.Remove);
            }));
        }

        /// <summary>
        /// Dispatched in the same way, and removes rows by the login id carried in the event.
        /// </summary>
        private void CapitalData_CapitalDataDeleted(object sender, TradeUserIndexArgs e)
        {
            App.Current.Dispatcher.BeginInvoke((System.Delegate)new Action(() =>
            {
                DeleteCapitalDataByLoginId(e.LogUserId);
            }));
        }
    }


    /// <summary>
    /// Drives a three-state group checkbox. It returns false when no row in the group is checked,
    /// true when all are, and null when the group is mixed. An empty group gives 0 checked rows, so
    /// false.
    /// </summary>
    public class GetTradeUserGroupIsCheckConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                           System.Globalization.CultureInfo culture)
        {
            bool? returnResult = null;
            int count = 0;
            var group = value as CollectionViewGroup;
            if (group == null)
            {
                // Anything that is not a group is returned unchanged.
                return value;//转来的不是集合，原样返回
            }

            var allCount = group.Items.Cast<TradeAccountInfo>().ToList();
            count += allCount.Count(
                tradeAccountInfo => tradeAccountInfo.TradeAccountEntity.IsChecked);

            if (count == 0)
            {
                returnResult = false;
            }
            else if (count == allCount.Count)
            {
                returnResult = true;
            }
            return returnResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            // One-way only; the group checkbox change is handled by CheckAllTradeAccountCmd
            // instead.
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Shows group-level elements only for groups with more than one row. A parameter that parses
    /// as true inverts this; for example, a one-row group with parameter "True" is Visible.
    /// </summary>
    public class TradeUserGroupVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                           System.Globalization.CultureInfo culture)
        {
            var group = value as CollectionViewGroup;
            if (group == null)
            {
                return value;//转来的不是集合，原样返回
            }

            bool isCustom = false;
            // bool.TryParse ignores case. A missing or unparsable parameter leaves isCustom false,
            // so there is no inversion.
            bool.TryParse(string.Format("{0}", parameter), out isCustom);
            
            var isVisible = group.Items.Count > 1;
            if (isCustom)
            {
                isVisible = !isVisible;
            }
            return isVisible? Visibility.Visible: Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // One-way only, like the other converter.
            throw new NotImplementedException();
        }
    }
}
