/*
 * Backs the trade-account login window. It builds a channel list headed by an all-brokers entry
 * and lists the trade users from DataManager's trade user data. Each user is overlaid with the
 * password and check state kept in a TradeLoginSettings object, which is read from and written to
 * SystemConfig.TradeAccPwdFile as XML. Batch login walks the checked rows, logs in each one that
 * has a password, merges or drops saved entries according to IsSavePwd, writes the settings file
 * and hides the window. Add, remove, logout and change-password go through TradeService,
 * TradeCenterClr or the window view, then reload the list. CSV import merges channel,user,password
 * rows into the list and registers new accounts; export writes the same three columns.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using CppBllWrapper;


namespace SELREREX.TradePeak.ViewModels.Account
{
    /// <summary>
    /// 交易用户登录视图模型
    /// </summary>
    public class TradeLoginViewModel : ViewModelCore
    {
        /// <summary>
        /// Window host used to open the confirm and change-password dialogs and to hide the login
        /// window. It is set by the constructor and used without a null check.
        /// </summary>
        private IWindowView windowView;
        public IWindowView WindowView
        {
            get { return windowView; }
            set { windowView = value; }
        }

        //已保存的交易账户及密码
        private TradeLoginSettings model;
        /// <summary>
        /// In-memory copy of the settings file, replaced on every InitLoadData. Its CheckedList
        /// holds the saved entries matched by accountIndex, with passwords stored in the form
        /// produced by DesEncrypt.GetEncryptPwd.
        /// </summary>
        public TradeLoginSettings Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// 交易通道集合
        /// </summary>
        private ObservableCollection<TradeChannelEntity> tradeChannelList;
        public ObservableCollection<TradeChannelEntity> TradeChannelList
        {
            get { return tradeChannelList; }
            set
            {
                tradeChannelList = value;    
                RaisePropertyChanged("TradeChannelList");
            }
        }

        /// <summary>
        /// 交易账户集合
        /// </summary>
        private ObservableCollection<TradeUserEntity> tradeAccList;
        public ObservableCollection<TradeUserEntity> TradeAccList
        {
            get { return tradeAccList; }
            set
            {
                tradeAccList = value;
                RaisePropertyChanged("TradeAccList");
            }
        }

        //是否为账户全选
        private bool checkAll;
        public bool CheckAll
        {
            get { return checkAll; }
            set
            {
                // The view is told about the changed rows by reassigning a copy of the list at the
                // end, which raises TradeAccList's change notification. The entities themselves
                // are reused, not recreated.
                checkAll = value;//账户checkbox的isChecked变量需要和checkAll一致
                RaisePropertyChanged("CheckAll");
                if (TradeAccList == null)
                    return;

                foreach (TradeUserEntity tue in TradeAccList)
                {
                    tue.IsChecked = checkAll;
                }
                TradeAccList = new ObservableCollection<TradeUserEntity>(TradeAccList);
            }
        }

        //是否为密码已填写
        private bool checkReady;
        public bool CheckReady
        {
            get { return checkReady; }
            set
            {
                // Only rows with a non-empty Password follow the flag. For rows A (password "x")
                // and B (empty), setting true ticks A and leaves B as it was.
                checkReady = value;//账户checkbox的isChecked变量需要和checkReady一致
                RaisePropertyChanged("CheckReady");
                if (TradeAccList == null)
                    return;

                foreach (TradeUserEntity tue in TradeAccList)
                {
                    if (!string.IsNullOrEmpty(tue.Password))
                        tue.IsChecked = checkReady;
                }
                TradeAccList = new ObservableCollection<TradeUserEntity>(TradeAccList);
            }
        }

        //是否保存密码
        private bool isSavePwd;
        public bool IsSavePwd
        {
            get { return isSavePwd; }
            set
            {
                // Raises no change notification. The value is read when logging in and when
                // importing.
                isSavePwd = value;
            }
        }

        /// <summary>
        /// 添加交易账户
        /// </summary>
        private ObservableCollection<TradeUserEntity> AddTradeAccList = new ObservableCollection<TradeUserEntity>();
        /// <summary>
        /// Backing object for the add-account form. It is replaced with a fresh instance after a
        /// successful add, which clears the form.
        /// </summary>
        private TradeUserEntity addTradeUser = new TradeUserEntity();
        public TradeUserEntity AddTradeUser
        {
            get { return addTradeUser; }
            set
            {
                addTradeUser = value;
                RaisePropertyChanged("AddTradeUser");
            }
        }

        /// <summary>
        /// 当前选择的交易通道
        /// </summary>    
        private TradeChannelEntity currentTradeChannel;    
        /// <summary>
        /// A channel whose id is null or empty is treated as the all-brokers entry, and adding an
        /// account is refused while it is selected.
        /// </summary>
        public TradeChannelEntity CurrentTradeChannel
        {
            get { return currentTradeChannel; }
            set
            {
                currentTradeChannel = value;
                RaisePropertyChanged("CurrentTradeChannel");
            }
        }
        #region commands
        /// <summary>
        /// 登出账户
        /// </summary>
        private RelayCommand<TradeUserEntity> loginOutCmd;
        public RelayCommand<TradeUserEntity> LoginOutCmd
        {
            get { return loginOutCmd ?? (loginOutCmd = new RelayCommand<TradeUserEntity>(LoginOutCmdExecute)); }
        }
        /// <summary>
        /// Logout runs on a worker task. The reload is posted back to the application dispatcher
        /// because InitLoadData replaces collections the view binds to.
        /// </summary>
        private void LoginOutCmdExecute(TradeUserEntity tradeUser)
        {
            if (tradeUser == null)
                return;
            Task task = new Task(() =>
            {
                DataManager.Instance.TradeCenterClr.Logout(tradeUser.TradeUser.accountIndex);
                Application.Current.Dispatcher.BeginInvoke(new Action(InitLoadData));
            });
            task.Start();
        }
                
        /// <summary>
        /// 登录账户
        /// </summary>
        private RelayCommand loginCmd;
        public RelayCommand LoginCmd
        {
            get
            {
                if (loginCmd == null)
                {
                    loginCmd = new RelayCommand(LoginBatchTradeUsersCmdExecute);
                }

                return loginCmd;
            }
        }

        /// <summary>
        /// 取消登录
        /// </summary>
        private RelayCommand cancellLoginCmd;
        public RelayCommand CancellLoginCmd
        {
            get
            {
                return cancellLoginCmd ?? (cancellLoginCmd = new RelayCommand(() =>
                {
                    // Hides the window without writing the settings file, so check marks changed
                    // in this session are not persisted.
                    windowView.HideWindows(ViewName.TradeLogin);
                }));                   
            }
        }

        /// <summary>
        ///修改交易密码
        /// </summary>
        private RelayCommand<TradeUserEntity> showChangePwdCmd;
        public RelayCommand<TradeUserEntity> ShowChangePwdCmd
        {
            get
            {
                if (showChangePwdCmd == null)
                {
                    showChangePwdCmd = new RelayCommand<TradeUserEntity>(ShowChangePasswordExecute);
                }

                return showChangePwdCmd;
            }
        }

        /// <summary>
        /// 添加交易账户
        /// </summary>
        private RelayCommand addTradeUserCmd;
        public RelayCommand AddTradeUserCmd
        {
            get
            {
                if (addTradeUserCmd == null)
                {
                    addTradeUserCmd = new RelayCommand(AddTradeUsersCmdExecute);
                }

                return addTradeUserCmd;
            }
        }
     
        /// <summary>
        /// 保存备注
        /// </summary>
        private RelayCommand<TradeAccountInfo> saveCommentCmd;
        public RelayCommand<TradeAccountInfo> SaveCommentCmd
        {
            get
            {
                return saveCommentCmd ?? (saveCommentCmd = new RelayCommand<TradeAccountInfo>(SaveCommentCmdExecute));
            }
        }

        /// <summary>
        /// 删除交易账户
        /// </summary>
        private RelayCommand<TradeUserEntity> removeTradeUserCmd;
        public RelayCommand<TradeUserEntity> RemoveTradeUserCmd
        {
            get
            {
                if (removeTradeUserCmd == null)
                {
                    removeTradeUserCmd = new RelayCommand<TradeUserEntity>(RemoveTradeUserExecute);
                }

                return removeTradeUserCmd;
            }
        }

        /// <summary>
        /// 数据导入
        /// </summary>
        private RelayCommand importDataCmd;
        public RelayCommand ImportDataCmd
        {
            get
            {
                return importDataCmd ?? (importDataCmd = new RelayCommand(ImportDataExecute));
            }
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        private RelayCommand exportDataCmd;
        public RelayCommand ExportDataCmd
        {
            get
            {
                return exportDataCmd ?? (exportDataCmd = new RelayCommand(ExportDataExecute));
            }
        }
        #endregion commands
        /// <summary>
        /// The handler is attached before the first load so data-center changes that arrive during
        /// loading are merged. Cleanup must run to detach it, since the long-lived event source
        /// otherwise keeps this view model referenced and updating.
        /// </summary>
        public TradeLoginViewModel(SELREREX.TradePeak.ViewModels.IWindowView windowView)
            : base()
        {
            this.windowView = windowView;

            DataManager.Instance.DataCenter.TradeUserData.TradeUserDataChanged += TradeUserData_TradeUserDataChanged;

            InitLoadData();
        }

        public override void Cleanup()
        {
            base.Cleanup();

            DataManager.Instance.DataCenter.TradeUserData.TradeUserDataChanged -= TradeUserData_TradeUserDataChanged;
        }

        /// <summary>
        /// Posts the merge to the dispatcher because it changes the bound TradeAccList. It does
        /// nothing when there is no dispatcher.
        /// </summary>
        void TradeUserData_TradeUserDataChanged(object sender, TradeUserDataArgs e)
        {
            if (Application.Current.Dispatcher == null)
                return;
            int index = -1;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // For each freshly loaded user, the row with the same accountIndex gets only its
                // TradeUser replaced, so the Password and IsChecked already on the row survive. An
                // unknown account is appended. Rows missing from the fresh list are not removed.
                ObservableCollection<TradeUserEntity> tempTueByPwd = LoadTradeuserListByPwd();
                for (int i = 0; i < tempTueByPwd.Count; i++)
                {
                    // Reset for every fresh user, so a match from the previous iteration is not
                    // reused.
                    index = -1;
                    for (int j = 0; j < TradeAccList.Count; j++)
                    {
                        if (tempTueByPwd[i].TradeUser.accountIndex.Equals(TradeAccList[j].TradeUser.accountIndex))
                        {
                            index = j;
                            break;
                        }
                    }
                    if (index >= 0)
                    {
                        TradeAccList[index].TradeUser = tempTueByPwd[i].TradeUser;
                    }
                    else
                    {
                        TradeAccList.Add(tempTueByPwd[i]);
                    }
                }
            }), null);
        }

        private void InitLoadData()
        {
            // A null deserialization result falls back to default settings, leaving an empty
            // CheckedList to overlay.
            model = Serializer.XmlDeserializerFromFile<TradeLoginSettings>(SystemConfig.TradeAccPwdFile);
            if (model == null)
            {
                model = new TradeLoginSettings();
            }
            IsSavePwd = model.IsSavePwd;
            // Setting the property also re-ticks rows of the current list. On the first load
            // TradeAccList is still null, so only the flag is stored.
            CheckReady = model.CheckedReady;

            TradeChannelList = new ObservableCollection<TradeChannelEntity>(DataManager.Instance.GetTradeChannelEntityList());
            if (TradeChannelList == null)
            {
                TradeChannelList = new ObservableCollection<TradeChannelEntity>();
            }

            // Inserted at index 0 as the "all brokers" choice. Its broker is set to empty, and its
            // id is whatever the constructor leaves.
            TradeChannelEntity tce = new TradeChannelEntity();
            tce.TradeChannel.borker = string.Empty;//全部经纪商
            TradeChannelList.Insert(0, tce);
            // Keeps the earlier selection across reloads, such as the one after logout. The
            // placeholder is selected only when nothing was chosen yet.
            CurrentTradeChannel = CurrentTradeChannel ?? tce;
            LoadTradeuserList(CurrentTradeChannel);
        }

        /// <summary>
        /// 此交易通道是否全部
        /// </summary>
        /// <param name="tc"></param>
        /// <returns></returns>
        private bool IsAllTradeChannel(TradeChannelEntity tc)
        {
            // Looks at CurrentTradeChannel and reports whether its id is null or empty, the state
            // of the all-brokers entry.
            return string.IsNullOrEmpty(CurrentTradeChannel.TradeChannel.id);
        }

        /// <summary>
        /// 加载交易账户列表
        /// </summary>
        /// <param name="tce">当前通道</param>
        private void LoadTradeuserList(TradeChannelEntity tce)
        {
            // Replaces the bound list with a fresh list carrying saved passwords, which raises
            // TradeAccList's change notification.
            TradeAccList = LoadTradeuserListByPwd();
        }

        /// <summary>
        /// 根据保存的密码加载所有交易用户列表
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<TradeUserEntity> LoadTradeuserListByPwd()
        {
            // The ObservableCollection copy holds the same entity references as the data center's
            // list, so the Password and IsChecked set below land on those shared entities.
            ObservableCollection<TradeUserEntity> tempTue = new ObservableCollection<TradeUserEntity>(DataManager.Instance.DataCenter.TradeUserData.TradeUserEntityList);
            if (tempTue == null || model == null)
            {
                return tempTue;
            }

            foreach (TradeUserEntity tue in tempTue)
            {
                // The first saved entry with an equal accountIndex wins. Its stored password goes
                // through GetDecryptPwd, so the row holds the form used for login. Users without a
                // saved entry keep their current Password and IsChecked.
                var result = from item in model.CheckedList
                             where item.TradeUser.accountIndex.Equals(tue.TradeUser.accountIndex) select item;
                if (result != null && result.Count() > 0)
                { 
                    tue.Password = DesEncrypt.GetDecryptPwd(result.FirstOrDefault().Password);
                    tue.IsChecked = result.FirstOrDefault().IsChecked;
                } 
            }
            return tempTue;
        }

        /// <summary>
        /// 保存未选中交易账户不保存密码
        /// </summary>
        /// <param name="loginId">登录ID</param>
        private void SaveUncheckTradeAccount(InterLoginId loginId)
        {
            // Marks the saved entry of an unticked account as unchecked while keeping its stored
            // password. The next load then shows that row unticked but already filled.
            foreach(TradeUserEntity tue in Model.CheckedList)
            {
                if (loginId.Equals(tue.TradeUser.accountIndex))
                {
                    tue.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// 登录多个账户
        /// </summary>
        private void LoginBatchTradeUsersCmdExecute()
        {
            // Each ticked row is handled in turn: a row with an empty password is collected for
            // the message, and any other row is logged in, cached and queued with its password
            // encrypted for saving. Unticked rows only update Model.
            if (TradeAccList == null)
                return;

            List<TradeUserEntity> tempList = new List<TradeUserEntity>();
            List<TradeUserEntity> passList = new List<TradeUserEntity>();
            int checkCount = 0;
            foreach (TradeUserEntity tue in TradeAccList)
            {
                if (tue.IsChecked == false)
                {
                    SaveUncheckTradeAccount(tue.TradeUser.accountIndex);
                    continue;
                }
                checkCount++;

                if (string.IsNullOrEmpty(tue.Password))
                {
                    tue.Info = "密码为空";
                    passList.Add(tue);
                    continue;
                }
                // Logs in with the password held on the row, then sends the user note to the
                // service when one is present.
                DataManager.Instance.TradeCenterClr.Login(tue.TradeUser.accountIndex, tue.Password);

                if (!string.IsNullOrEmpty(tue.TradeUser.loginUserNote))
                {
                    DataManager.Instance.TradeService.MTPSetLoginUserNote(tue.TradeUser.accountIndex.id, tue.TradeUser.loginUserNote);
                }

                // The cache keeps the row itself. The encrypted value goes on a clone, so the
                // row's own Password is not overwritten.
                CacheLoggedTradeUser(tue);
                TradeUserEntity save = tue.Clone() as TradeUserEntity;
                save.Password = DesEncrypt.GetEncryptPwd(tue.Password);
                tempList.Add(save);
            }

            // With nothing ticked, the method returns before writing the file or hiding the
            // window. The unchecked marks already made in Model stay in memory only.
            if (checkCount <= 0)
            {
                ClientMessage.ShowMessage("请选择登录的账号！");
                return;
            }

            // Skipped rows are reported as "user:reason", one per line. The other accounts have
            // already been logged in, and the window still closes.
            if (passList.Count > 0)
            {
                string message = string.Empty;
                foreach (TradeUserEntity tue in passList)
                {
                    message += string.Format("{0}:{1}\r\n", tue.TradeUser.logInUser, tue.Info);
                }
                ClientMessage.ShowMessage(message);
            }
            HandleIsSavePwd(tempList);

            try
            {
                // The finally block hides the window even when writing the settings file throws.
                // The exception still propagates to the caller.
                Model.IsSavePwd = IsSavePwd;
                Model.CheckedReady= CheckReady;
                Serializer.XmlSerializerToFile<TradeLoginSettings>(Model, SystemConfig.TradeAccPwdFile, Encoding.Unicode);
            }
            finally
            {
                windowView.HideWindows(ViewName.TradeLogin);
            }
        }

        /// <summary>
        /// Keyed by logInUser, not accountIndex, so a later login with the same user name replaces
        /// the earlier entry.
        /// </summary>
        private void CacheLoggedTradeUser(TradeUserEntity tradeUser)
        {
            if (SysGlobals.LoggedTradeUsers.ContainsKey(tradeUser.TradeUser.logInUser))
            {
                SysGlobals.LoggedTradeUsers[tradeUser.TradeUser.logInUser] = tradeUser;
            }
            else
            {
                SysGlobals.LoggedTradeUsers.Add(tradeUser.TradeUser.logInUser, tradeUser);
            }
        }

        /// <summary>
        /// 处理是否保存密码
        /// </summary>
        /// <param name="tempList"></param>
        private void HandleIsSavePwd(List<TradeUserEntity> tempList)
        {
            // With saving off, the saved entry of each account just logged in is removed, scanning
            // from the end and stopping at the first match. Unticked accounts keep their entries.
            // With saving on, a matching entry is replaced in place or the new one appended.
            // Example: CheckedList [A,B] and tempList [B',C] give [A,B',C]. All holds the match
            // index, and -1 means none.
            int i = 0, All = -1, j = 0;
            //不保存密码
            if (!IsSavePwd)
            {
                for (i = 0; i < tempList.Count; i++)
                {
                    for (j = Model.CheckedList.Count - 1; j >= 0; j--)
                    {
                        InterLoginId iLoginId = Model.CheckedList[j].TradeUser.accountIndex;
                        if (iLoginId.Equals(tempList[i].TradeUser.accountIndex))
                        {
                            Model.CheckedList.Remove(Model.CheckedList[j]);
                            break;
                        }
                    }
                }
                return;
            }

            //保存密码
            for (i = 0; i < tempList.Count; i++)
            {
                All = -1;
                for (j = 0; j < Model.CheckedList.Count; j++)
                {
                    if (Model.CheckedList[j].TradeUser.accountIndex.Equals(tempList[i].TradeUser.accountIndex))
                    {
                        All = j;
                        break;
                    }
                }
                if (All >= 0)
                {
                    Model.CheckedList[All] = tempList[i];
                }
                else
                {
                    Model.CheckedList.Add(tempList[i]);
                }
            }
        }

        /// <summary>
        /// 添加交易账户
        /// </summary>
        private void AddTradeUsersCmdExecute()
        {
            // The name check runs before the channel check. On a service failure the error text is
            // shown and the form keeps its input.
            LoginAccountIn loginAcc = new LoginAccountIn();
            loginAcc.tradeChannelId = CurrentTradeChannel.TradeChannel.id;
            loginAcc.loginUserId = AddTradeUser.TradeUser.logInUser;
            if (string.IsNullOrEmpty(loginAcc.loginUserId))
            {
                ClientMessage.ShowMessage("请输入账户名！");
                return;
            }
            if (IsAllTradeChannel(CurrentTradeChannel))
            {
                ClientMessage.ShowMessage("添加账户时，请选择具体经纪商！");
                return;
            }
            CallResult callResult = DataManager.Instance.TradeService.AddTradeLoginUser(loginAcc);
            if (!callResult.Succcess)
            {
                ClientMessage.ShowMessage(callResult.errMsg);
                return;
            }

            AddTradeUser = new TradeUserEntity();
            LoadTradeuserList(CurrentTradeChannel);
        }

        /// <summary>
        /// 保存备注
        /// </summary>
        /// <param name="tradeAccountInfo"></param>
        private void SaveCommentCmdExecute(TradeAccountInfo tradeAccountInfo)
        {
            if (tradeAccountInfo == null)
                return;

            // Puts the comment back into read-only state, then stores the text through
            // TradeAccountConfig keyed by the row's TradeAccount.
            tradeAccountInfo.TradeAccountEntity.CommentReadOnly = true;
            DataManager.Instance.TradeAccountConfig.SetTradeAccountComment(tradeAccountInfo.TradeAccountEntity.TradeAccount,
                                                                     tradeAccountInfo.TradeAccountEntity.Comment);
        }

        private void RemoveTradeUserExecute(TradeUserEntity tue)
        {
            // The login user name is passed to the confirm dialog as its argument, and a false
            // answer returns before anything is removed.
            bool? result = windowView.ShowWindows(ViewName.ConfirmDialog, "是否删除此账户", new string[] { tue.TradeUser.logInUser });
            if (!result ?? false)
                return;
            // A new InterLoginId carrying only the row's id is sent to the service. On success the
            // list is reloaded from the data center.
            InterLoginId id = new InterLoginId();
            id.id = tue.TradeUser.accountIndex.id;
            CallResult callResult = DataManager.Instance.TradeService.RemoveTradeLoginUser(id);
            if (!callResult.Succcess)
            {
                ClientMessage.ShowMessage(callResult.errMsg);
                return;
            }

            ClientMessage.ShowMessage("交易账户删除成功！");
            LoadTradeuserList(CurrentTradeChannel);
        }

        /// <summary>
        /// 修改账户密码窗体
        /// </summary>
        /// <param name="tradeAcc"></param>
        private void ShowChangePasswordExecute(TradeUserEntity tradeAcc)
        {
            // Hands the row to the change-password window as its only argument. The dialog result
            // is not used.
            windowView.ShowWindows(ViewName.ChangeTradePwd, null, new object[] { tradeAcc });
        }

       #region 数据服务导入导出
        private void ImportDataExecute()
        {
            DataAction(ExportType.Import);
        }

        private void ExportDataExecute()
        {
            DataAction(ExportType.Export);
        }

        /// <summary>
        /// 数据导入导出操作
        /// </summary>
        private void DataAction(ExportType exportType)
        {
            // Import and export share the CSV filter, extension and default file name, and differ
            // only in dialog type.
            FileDialog fileDialog = null;
            switch (exportType)
            {
                case ExportType.Import:
                    fileDialog = new OpenFileDialog();
                    break;
                case ExportType.Export:
                    fileDialog = new SaveFileDialog();
                    break;
            }
            fileDialog.Filter = "*.csv|*.csv|所有(*.*)|*.*";
            fileDialog.DefaultExt = "csv";
            fileDialog.FileName = "dgTradeLogin";

            bool? saveResult = fileDialog.ShowDialog();
            // A false or null dialog result returns, so only a confirmed choice continues.
            if (!saveResult ?? true)
                return;

            if (string.IsNullOrEmpty(fileDialog.FileName))
                return;

            StreamWriter sw = null;
            try
            {
                switch (exportType)
                {
                    case ExportType.Import:
                        // The reader uses UTF-8 with BOM detection turned off. Each line is read
                        // as channelId,logInUser,password. A line with fewer than three fields is
                        // skipped and extra fields are ignored. For example, the line "c1,u1,p1"
                        // matches the row whose tradeChannelId is "c1" and logInUser is "u1".
                        StreamReader sr = new StreamReader(fileDialog.FileName, System.Text.Encoding.UTF8, false);//文件可以为只读
                        sr.Peek();
                        string line = string.Empty;
                        while (sr.Peek() > 0)
                        {
                            line = sr.ReadLine();
                            if (string.IsNullOrEmpty(line))
                                continue;

                            if (TradeAccList == null)
                                continue;

                            string[] split = line.Split(',');
                            if (split.Count() < 3)
                                continue;

                            // Imported rows have no accountIndex, so matching uses the channel id
                            // and login name. A match gets the CSV password. Otherwise a new row
                            // is added both to the list and to AddTradeAccList, which later
                            // registers it with the service.
                            var result = from item in TradeAccList
                                         where item.TradeUser.tradeChannelId == split[0] && item.TradeUser.logInUser == split[1]
                                         select item;

                            if (TradeAccList.Count > 0)
                            {
                                if (result != null && result.Count() > 0)
                                { 
                                    result.FirstOrDefault().Password = split[2];
                                }
                                else
                                {
                                    TradeUserEntity te = new TradeUserEntity();
                                    te.TradeUser.tradeChannelId = split[0];
                                    te.TradeUser.logInUser = split[1];
                                    te.Password = split[2];
                                    TradeAccList.Add(te);
                                    AddTradeAccList.Add(te);
                                }
                            }
                            else
                            {
                                TradeUserEntity tue = new TradeUserEntity();
                                tue.TradeUser.tradeChannelId = split[0];
                                tue.TradeUser.logInUser = split[1];
                                tue.Password = split[2];
                                TradeAccList.Add(tue);
                                AddTradeAccList.Add(tue);
                            }
                        }
                        sr.Close();

                        // SavePwd and XmlSerializerTradeUser receive the same entity references as
                        // TradeAccList. After the file is written, those rows hold encrypted
                        // passwords, which LoadNewTradeuserList copies onto fresh entities and
                        // decrypts.
                        ObservableCollection<TradeUserEntity> tempCheckedList = new ObservableCollection<TradeUserEntity>(TradeAccList);
                        SavePwd(tempCheckedList);
                        XmlSerializerTradeUser(tempCheckedList);

                        // New accounts are registered first, then the list is rebuilt from the
                        // data center. AddTradeAccList is emptied so a later import does not
                        // register the same rows again.
                        AddTradeUsersForImport(AddTradeAccList);
                        TradeAccList = LoadNewTradeuserList(TradeAccList);
                        AddTradeAccList = new ObservableCollection<TradeUserEntity>();
                        break;
                    case ExportType.Export:
                        StringBuilder sb = new StringBuilder();
                        // Overwrites the chosen file with one CRLF-terminated line per row. Each
                        // line holds the Password value currently on the row, which the load path
                        // has passed through GetDecryptPwd.
                        sw = new StreamWriter(fileDialog.FileName, false, System.Text.Encoding.UTF8);
                        foreach (TradeUserEntity tue in TradeAccList)
                        {
                            sb.Append(string.Format("{0},{1},{2}\r\n", tue.TradeUser.tradeChannelId, tue.TradeUser.logInUser, tue.Password));
                        }
                        sw.Write(sb);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from either branch lands here, gets the same message, and is
                // wrapped in ClientException. The finally block then closes the writer.
                ClientMessage.ShowMessage("导出文件失败, 请检查是否有其他程序正在使用该文件！");
                new ClientException(ex);
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }

            return;
        }
        /// <summary>
        /// Registers each imported account by channel id and login name. It stops at the first
        /// failure and shows its message, leaving accounts registered before it in place.
        /// </summary>
        private void AddTradeUsersForImport(ObservableCollection<TradeUserEntity> tradeList)
        {
            if (tradeList.Count == 0 || tradeList == null)
                return;
            foreach(TradeUserEntity tue in tradeList)
            { 
                LoginAccountIn loginAcc = new LoginAccountIn();
                loginAcc.tradeChannelId = tue.TradeUser.tradeChannelId;
                loginAcc.loginUserId = tue.TradeUser.logInUser;
                CallResult callResult = DataManager.Instance.TradeService.AddTradeLoginUser(loginAcc);
                if (!callResult.Succcess)
                {
                    ClientMessage.ShowMessage(callResult.errMsg);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a fresh list from the data center and copies passwords onto entities with the
        /// same channel id and login name. Each entity with a non-empty password is then ticked and
        /// passed through GetDecryptPwd.
        /// </summary>
        private ObservableCollection<TradeUserEntity> LoadNewTradeuserList(ObservableCollection<TradeUserEntity> tradeList)
        {
            ObservableCollection<TradeUserEntity> tempTue = new ObservableCollection<TradeUserEntity>(DataManager.Instance.DataCenter.TradeUserData.TradeUserEntityList);
            if (tempTue == null || model == null)
            {
                return tempTue;
            }
            foreach (TradeUserEntity tue in tradeList)
            {                
                foreach (TradeUserEntity tue1 in tempTue)
                {
                    if (tue1.TradeUser.tradeChannelId == tue.TradeUser.tradeChannelId && tue1.TradeUser.logInUser == tue.TradeUser.logInUser)
                    {
                        tue1.Password = tue.Password;
                    }                   
                }
            }
            foreach (TradeUserEntity tue in tempTue)
            {
                if (!string.IsNullOrEmpty(tue.Password))
                {
                    tue.IsChecked = true;
                    tue.Password = DesEncrypt.GetDecryptPwd(tue.Password);
                }
            }
            return tempTue;
        }

        /// <summary>
        /// Starts CheckedList over, so saved entries for accounts no longer listed are dropped.
        /// With saving on, every row is added, including rows without a password. These are the
        /// rows themselves, not clones.
        /// </summary>
        private void SavePwd(ObservableCollection<TradeUserEntity> tempList)
        {
            int i = 0;
            Model.CheckedList = new List<TradeUserEntity>();
            if (!IsSavePwd)
            {
                for (i = 0; i < tempList.Count; i++)
                {
                    for (int j = Model.CheckedList.Count - 1; j >= 0; j--)
                    {
                        if (Model.CheckedList[j].TradeUser.accountIndex.Equals(tempList[i].TradeUser.accountIndex))
                        {
                            Model.CheckedList.Remove(Model.CheckedList[j]);
                            break;
                        }
                    }
                }
                return;
            }

            for (i = 0; i < tempList.Count; i++)
            {
                Model.CheckedList.Add(tempList[i]);
            }
        }

        /// <summary>
        /// Encrypts each non-empty password in place and ticks that row. It then writes Model, with
        /// the current IsSavePwd and CheckReady, to the settings file in Unicode encoding.
        /// </summary>
        private void XmlSerializerTradeUser(ObservableCollection<TradeUserEntity> tempList)
        {
            foreach (TradeUserEntity tue in tempList)
            {
                if (!string.IsNullOrEmpty(tue.Password))
                {
                    tue.IsChecked = true;
                    tue.Password = DesEncrypt.GetEncryptPwd(tue.Password);
                }
            }
            foreach (TradeUserEntity tue in tempList)
            {
                Model.IsSavePwd = IsSavePwd;
                Model.CheckedReady = CheckReady;
                Serializer.XmlSerializerToFile<TradeLoginSettings>(Model, SystemConfig.TradeAccPwdFile, Encoding.Unicode);
            }
        }
        #endregion
    }
}
