/*
 * Backs a login dialog with two modes: a name/password login through the trade service's MTPLogin,
 * and a trade-account login through a selected trade channel. On construction it reads two XML
 * files of remembered users, decrypts their passwords, preselects the first entry of each list and
 * then picks a trade channel. A successful login stores the live user in SysGlobals.CurrentUser
 * and moves a clone of it to the front of the matching remembered list. It then rewrites that
 * list's file with passwords encrypted, or blanked when IsSavePassword is false, asks the view to
 * close and continues initialisation on a background task. Removing or selecting a remembered user
 * goes to one list or the other depending on IsTradeLogin.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CppBllWrapper;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using SELREREX.Utility.Sound;

namespace SELREREX.TradePeak.ViewModels.Account
{
    public class LoginViewModel : ViewModelCore
    {
        #region cmd
        /// <summary>
        /// Each command is created on first get and cached, so every binding receives the same
        /// instance.
        /// </summary>
        private RelayCommand loginByTBUserCommand;
        public RelayCommand LoginByTBUserCommand
        {
            get { return loginByTBUserCommand ?? (loginByTBUserCommand = new RelayCommand(LoginByTBUserCommandExecute)); }
        }

        private RelayCommand loginByTradeUserCommand;
        public RelayCommand LoginByTradeUserCommand
        {
            get { return loginByTradeUserCommand ?? (loginByTradeUserCommand = new RelayCommand(LoginByTradeUserCommandExecute)); }
        }

        private RelayCommand userRegisterCmd;
        public RelayCommand UserRegisterCmd
        {
            get { return userRegisterCmd ?? (userRegisterCmd = new RelayCommand(UserRegisterCmdExecute)); }
        }

        /// <summary>
        /// The parameter is the remembered entry to drop; which list it leaves is decided by
        /// IsTradeLogin when the command runs.
        /// </summary>
        private RelayCommand<UserEntity> removeFileUserCmd;
        public RelayCommand<UserEntity> RemoveFileUserCmd
        {
            get { return removeFileUserCmd ?? (removeFileUserCmd = new RelayCommand<UserEntity>(RemoveFileUserExecute)); }
        }

        private RelayCommand<UserEntity> selectedCurrentUserCmd;
        public RelayCommand<UserEntity> SelectedCurrentUserCmd
        {
            get { return selectedCurrentUserCmd ?? (selectedCurrentUserCmd = new RelayCommand<UserEntity>(SelectedCurrentUserExecute)); }
        }

        private RelayCommand updateVersionCmd;
        public RelayCommand UpdateVersionCmd
        {
            get { return updateVersionCmd ?? (updateVersionCmd = new RelayCommand(UpdateVersionCmdExecute)); }
        }
        #endregion

        #region prop
        /// <summary>
        /// Only the remove and select commands read this flag; each login command always uses its
        /// own user and list.
        /// </summary>
        private bool isTradeLogin;
        /// <summary>
        /// true is trade login,flase is tb login
        /// </summary>
        public bool IsTradeLogin
        {
            get { return isTradeLogin; }
            set
            {
                isTradeLogin = value;
                RaisePropertyChanged("IsTradeLogin");
            }
        }

        private UserEntity myUser;
        public UserEntity MyUser
        {
            get
            {
                // The getter never returns null, so UserNameText and the login code can
                // dereference it without checks.
                if (myUser == null)
                {
                    myUser = new UserEntity();
                }
                return myUser;
            }
            set
            {
                myUser = value;
                RaisePropertyChanged("MyUser");

                // Assigning null skips the name sync, and the next get replaces null with a fresh
                // empty entity.
                if (value != null)
                {
                    UserNameText = myUser.UserName;
                }
            }
        }

        public string UserNameText
        {
            get
            {
                return MyUser.UserName;
            }
            set
            {
                // A value equal to the ToString() of a new UserEntity is ignored and the current
                // name is kept; null or empty clears the name. The change notification is raised
                // in every case.
                if (!string.IsNullOrEmpty(value))
                {
                    if (!value.Equals(new UserEntity().ToString()))
                    {
                        MyUser.UserName = value;
                    }
                }
                else
                {
                    MyUser.UserName = string.Empty;
                }

                RaisePropertyChanged("UserNameText");
            }
        }

        private UserEntity myTradeUser;
        public UserEntity MyTradeUser
        {
            get
            {
                if (myTradeUser == null)
                {
                    myTradeUser = new UserEntity();
                }
                return myTradeUser;
            }
            set
            {
                myTradeUser = value;
                RaisePropertyChanged("MyTradeUser");

                // Besides syncing the name, this switches the channel to the one stored with the
                // user, or to the first channel when the stored id is empty.
                if (value != null)
                {
                    TradeUserNameText = myTradeUser.UserName;
                    CurrentTradeChannel = GetTradeChannelEntity(MyTradeUser.TradeChannelId);
                }
            }
        }

        public string TradeUserNameText
        {
            get
            {
                return MyTradeUser.UserName;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    if (!value.Equals(new UserEntity().ToString()))
                    {
                        MyTradeUser.UserName = value;
                    }
                }
                else
                {
                    MyTradeUser.UserName = string.Empty;
                }

                RaisePropertyChanged("TradeUserNameText");
            }
        }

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

        private ObservableCollection<UserEntity> loginedUserList;
        public ObservableCollection<UserEntity> LoginedUserList
        {
            get { return loginedUserList; }
            set
            {
                loginedUserList = value;
                RaisePropertyChanged("LoginedUserList");
            }
        }

        private ObservableCollection<UserEntity> loginedTradeUserList;
        public ObservableCollection<UserEntity> LoginedTradeUserList
        {
            get { return loginedTradeUserList; }
            set
            {
                loginedTradeUserList = value;
                RaisePropertyChanged("LoginedTradeUserList");
            }
        }

        private TradeChannelEntity currentTradeChannel;
        public TradeChannelEntity CurrentTradeChannel
        {
            get { return currentTradeChannel; }
            set
            {
                currentTradeChannel = value;
                RaisePropertyChanged("CurrentTradeChannel");
            }
        }

        public string VersionInfo
        {
            get { return CommonHelper.VersionInfo; }
        }
        #endregion

        #region init
        /// <summary>
        /// The view is used to open other windows, such as registration, and to show ViewName.None
        /// with a user name.
        /// </summary>
        IWindowView view;
        DataManager dataManager;
        public LoginViewModel(IWindowView view)
        {
            this.view = view;
            dataManager = DataManager.Instance;

            InitLoadData();
        }

        private void InitLoadData()
        {
            // Passwords are stored encrypted in the file and are decrypted in place after loading.
            // A null result from the deserializer is replaced with an empty list.
            LoginedUserList = Serializer.XmlDeserializerFromFile<ObservableCollection<UserEntity>>(SystemConfig.TBUserPwdFile);
            if (LoginedUserList == null)
            {
                LoginedUserList = new ObservableCollection<UserEntity>();
            }
            foreach (UserEntity item in LoginedUserList)
            {
                item.Password = DesEncrypt.GetDecryptPwd(item.Password);
            }

            UserEntity us = LoginedUserList.FirstOrDefault();
            if (us != null)
            {
                // A clone is used, so edits in the form do not change the remembered entry until
                // the next successful login rewrites it.
                MyUser = us.DeepClone();
            }

            // load trade
            LoginedTradeUserList = Serializer.XmlDeserializerFromFile<ObservableCollection<UserEntity>>(SystemConfig.TradeUserPwdFile);
            if (LoginedTradeUserList == null)
            {
                LoginedTradeUserList = new ObservableCollection<UserEntity>();
            }

            foreach (UserEntity item in LoginedTradeUserList)
            {
                item.Password = DesEncrypt.GetDecryptPwd(item.Password);
            }

            UserEntity tus = LoginedTradeUserList.FirstOrDefault();
            if (tus != null)
            {
                // At this point TradeChannelList is still null, so the setter's channel lookup
                // yields null; the channel is resolved again once the list is loaded just below.
                MyTradeUser = tus.DeepClone();
            }

            LoadTradeChannelData();
        }

        private void LoadTradeChannelData()
        {
            TradeChannelList = new ObservableCollection<TradeChannelEntity>(dataManager.GetTradeChannelEntityList());
            // Picks the channel stored on the preselected trade user, or the first channel when it
            // has none.
            CurrentTradeChannel = GetTradeChannelEntity(MyTradeUser != null ? MyTradeUser.TradeChannelId : string.Empty);
        }

        public void CheckVersion()
        {
            // The continuation is attached before Start, so it runs after the update check
            // finishes, whether that check succeeded or threw. It runs on a thread-pool thread.
            Task t = new Task(() => { VersionHelper.CheckVersionUpdate(false); });
            t.ContinueWith(r => { view.ShowWindows(ViewName.None, MyUser.UserName); });
            t.Start();
        }

        /// <summary>
        /// add logined user
        /// </summary>
        private void AddLoginedUserList(UserEntity ue)
        {
            if (LoginedUserList == null)
            {
                LoginedUserList = new ObservableCollection<UserEntity>();
            }

            // Only the first entry with the same UserName is removed, and the new entry then goes
            // to index 0, keeping the list most-recent-first. Example: [a, b, c] with a login as b
            // gives [b, a, c].
            for (int i = 0; i < LoginedUserList.Count; i++)
            {
                if (LoginedUserList[i].UserName == ue.UserName)
                {
                    LoginedUserList.Remove(LoginedUserList[i]);
                    break;
                }
            }

            LoginedUserList.Insert(0, ue);
            // Every entry's Password is overwritten in place with its encrypted form, or with
            // empty when IsSavePassword is false, before the whole list is written as Unicode XML.
            foreach (UserEntity item in LoginedUserList)
            {
                item.Password = item.IsSavePassword ? DesEncrypt.GetEncryptPwd(item.Password) : string.Empty;
            }

            Serializer.XmlSerializerToFile(LoginedUserList, SystemConfig.TBUserPwdFile, Encoding.Unicode);
        }

        /// <summary>
        /// add logined trade user
        /// </summary>
        private void AddLoginedTradeUserList(UserEntity ue)
        {
            if (LoginedTradeUserList == null)
            {
                LoginedTradeUserList = new ObservableCollection<UserEntity>();
            }

            for (int i = 0; i < LoginedTradeUserList.Count; i++)
            {
                if (LoginedTradeUserList[i].UserName == ue.UserName)
                {
                    LoginedTradeUserList.Remove(LoginedTradeUserList[i]);
                    break;
                }
            }

            LoginedTradeUserList.Insert(0, ue);
            foreach (UserEntity item in LoginedTradeUserList)
            {
                item.Password = item.IsSavePassword ? DesEncrypt.GetEncryptPwd(item.Password) : string.Empty;
            }

            Serializer.XmlSerializerToFile(LoginedTradeUserList, SystemConfig.TradeUserPwdFile, Encoding.Unicode);
        }

        /// <summary>
        /// save user list with encrypted passwords, leaving the in-memory list untouched
        /// </summary>
        private void SaveUserListToFile(ObservableCollection<UserEntity> userList, string file)
        {
            ObservableCollection<UserEntity> savedList = new ObservableCollection<UserEntity>(userList.Select(item => item.DeepClone()));
            foreach (UserEntity item in savedList)
            {
                // Entries not marked IsSavePassword are written with an empty password.
                item.Password = item.IsSavePassword ? DesEncrypt.GetEncryptPwd(item.Password) : string.Empty;
            }

            Serializer.XmlSerializerToFile(savedList, file, Encoding.Unicode);
        }
        #endregion

        #region methods
        private void LoginByTBUserCommandExecute()
        {
            // Reads the backing field directly, so it uses whatever MyUser currently holds;
            // errCode 0 is success, and any other value shows errMsg.
            CallResult ret = dataManager.TradeService.MTPLogin(myUser.UserName, myUser.Password);
            if (ret.errCode == 0)
            {
                // The global points at the live object, while the list receives a clone. The
                // password re-encryption done when saving the list therefore does not touch the
                // current user.
                SysGlobals.CurrentUser = myUser;

                var currentUser = myUser.DeepClone();
                AddLoginedUserList(currentUser);

                // The close request is raised before the background initialisation starts, so the
                // dialog closes without waiting for it.
                OnClosingRequest(new DialogEventArgs(true));

                CommonHelper.LoadCustomQuote();

                // Order matters: InitSystem runs before SubscribeAll, then a market quotation
                // login is made with the same credentials. A failed market login only shows a
                // message and does not undo the trade login.
                Task.Run(() =>
                {
                    SoundHelper.PlaySound(SoundIDs.LoginIn);
                    dataManager.TradeService.InitSystem();
                    dataManager.SubscribeAll();

                    var marketLogin = dataManager.TradeService.MarketQuotationLogin(myUser.UserName, myUser.Password);
                    if (!marketLogin.Succcess)
                    {
                        ClientMessage.ShowMessage(string.Format("行情登录错误: {0}", marketLogin.errMsg));
                    }
                });
            }
            else
            {
                ClientMessage.ShowMessage(string.Format("登录错误: {0}", ret.errMsg));
            }
        }

        private void LoginByTradeUserCommandExecute()
        {
            // Only the login name is set on the TradeUser; the password and channel are passed
            // separately.
            TradeUser tradeUser = new TradeUser();
            tradeUser.logInUser = MyTradeUser.UserName;
            // The channel id is stored on the user so that it is saved with the remembered entry
            // and restored by the MyTradeUser setter next time. This needs CurrentTradeChannel to
            // be set, and it is null when TradeChannelList is empty.
            MyTradeUser.TradeChannelId = CurrentTradeChannel.TradeChannel.id;
            CallResult ret = dataManager.TradeService.NoneRegistryLogin(tradeUser, CurrentTradeChannel.TradeChannel, MyTradeUser.Password);
            if (ret.errCode == 0)
            {
                SysGlobals.CurrentUser = MyTradeUser;

                var currentUser = MyTradeUser.DeepClone();
                AddLoginedTradeUserList(currentUser);

                OnClosingRequest(new DialogEventArgs(true));

                CommonHelper.LoadCustomQuote();

                // This path only subscribes data; there is no InitSystem, sound or market
                // quotation login here.
                Task.Run(() =>
                {
                    dataManager.SubscribeAll();
                });
            }
            else
            {
                ClientMessage.ShowMessage(string.Format("登录错误: {0}", ret.errMsg));
            }
        }

        private void UserRegisterCmdExecute()
        {
            UserRegData userinfo = new UserRegData();
            // The register window fills userinfo; the code continues only when the dialog returns
            // true.
            bool? ret = view.ShowWindows(ViewName.UserRegister, userinfo);
            if (ret.HasValue && ret.Value)
            {
                myUser.UserName = userinfo.userID;
                myUser.Password = userinfo.password;

                // Reassigning the same object raises the MyUser change and syncs UserNameText to
                // the registered id, then logs in immediately with those credentials.
                MyUser = myUser;
                LoginByTBUserCommandExecute();
            }
        }

        private void UpdateVersionCmdExecute()
        {
            // Runs on the thread pool with true, whereas CheckVersion passes false.
            Task.Run(() => { VersionHelper.CheckVersionUpdate(true); });
        }

        private void RemoveFileUserExecute(UserEntity ue)
        {
            if (IsTradeLogin)
            {
                RemoveFileTradeUserExecute(ue);
                return;
            }

            RemoveFileTbUserExecute(ue);
        }

        private void RemoveFileTbUserExecute(UserEntity ue)
        {
            if (LoginedUserList == null || ue == null)
            {
                return;
            }

            // Matches by UserName and removes only the first match.
            for (int i = 0; i < LoginedUserList.Count; i++)
            {
                if (LoginedUserList[i].UserName == ue.UserName)
                {
                    LoginedUserList.RemoveAt(i);
                    break;
                }
            }

            // After removal the form shows the new first remembered user, or a blank entity when
            // none remain, even if the removed entry was not the one selected.
            if (LoginedUserList.Count == 0)
            {
                MyUser = new UserEntity();
            }
            else
            {
                MyUser = LoginedUserList.FirstOrDefault().DeepClone();
            }

            // Saved through the cloning helper, so the in-memory list keeps decrypted passwords.
            SaveUserListToFile(LoginedUserList, SystemConfig.TBUserPwdFile);
        }

        private void RemoveFileTradeUserExecute(UserEntity ue)
        {
            if (LoginedTradeUserList == null || ue == null)
            {
                return;
            }

            for (int i = 0; i < LoginedTradeUserList.Count; i++)
            {
                if (LoginedTradeUserList[i].UserName == ue.UserName)
                {
                    LoginedTradeUserList.RemoveAt(i);
                    break;
                }
            }

            if (LoginedTradeUserList.Count == 0)
            {
                MyTradeUser = new UserEntity();
            }
            else
            {
                MyTradeUser = LoginedTradeUserList.FirstOrDefault().DeepClone();
            }

            SaveUserListToFile(LoginedTradeUserList, SystemConfig.TradeUserPwdFile);
        }

        private void SelectedCurrentUserExecute(UserEntity userEntity)
        {
            if (userEntity == null)
            {
                return;
            }

            // In trade mode only the form user changes; in the other mode the view is also asked
            // to show ViewName.None with the selected name.
            if (IsTradeLogin)
            {
                MyTradeUser = userEntity.DeepClone();
            }
            else
            {
                MyUser = userEntity.DeepClone();

                view.ShowWindows(ViewName.None, MyUser.UserName);
            }
        }

        /// <summary>
        /// Returns null when no channel list is loaded. An empty id gives the first channel, which
        /// is null if the list is empty. Otherwise it returns the first channel whose
        /// TradeChannel.id matches. Example: id "x" with no such channel returns null.
        /// </summary>
        private TradeChannelEntity GetTradeChannelEntity(string id)
        {
            TradeChannelEntity tradeChannel = null;
            if (TradeChannelList == null)
            {
                return tradeChannel;
            }

            if (string.IsNullOrEmpty(id))
            {
                tradeChannel = TradeChannelList.FirstOrDefault();
            }
            else
            {
                IEnumerable<TradeChannelEntity> trs = TradeChannelList.Where(channel => channel.TradeChannel.id == id);
                if (trs != null && trs.Count() > 0)
                {
                    tradeChannel = trs.FirstOrDefault();
                }
            }

            return tradeChannel;
        }
        #endregion
    }
}
