/*
 * Backs the main window. Most members are lazily created RelayCommands that forward straight to
 * methods of the ITradePeakView given to the constructor, so the view decides what each window or
 * layout action does. StatusBarIsVisible and LockDockUI have no backing field and read and write
 * the global settings in SysGlobals.GlSysSettings. The rest of the logic covers a version check on
 * a background task, emptying the current user's settings folder after confirmation, and tray icon
 * actions on the shared App.TaskbarNotifier. Exit is forwarded through OnClosingRequest with a
 * DialogEventArgs carrying true.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Service;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels
{
    public class TradePeakViewModel : ViewModelCore
    {
        /// <summary>
        /// 主界面视图接口
        /// </summary>
        private ITradePeakView view;

        /// <summary>
        /// 显示交易登录框命令
        /// </summary>
        private RelayCommand showTradeLoginCommand;
        public RelayCommand ShowTradeLoginCommand
        {
            get
            {
                if (showTradeLoginCommand == null)
                {
                    // The delegate binds to the view instance held when the command is first read;
                    // a null view makes this getter throw.
                    showTradeLoginCommand = new RelayCommand(view.ShowTradeLoginWindow);
                }
                return showTradeLoginCommand;
            }
        }

        /// <summary>
        /// 显示修改密码框命令
        /// </summary>
        private RelayCommand showChangePwdCommand;
        public RelayCommand ShowChangePwdCommand
        {
            get
            {
                if (showChangePwdCommand == null)
                {
                    // Like the other view commands, this only opens a window owned by the view.
                    showChangePwdCommand = new RelayCommand(view.ShowChangePwdWindow);
                }
                return showChangePwdCommand;
            }
        }

        /// <summary>
        /// 显示系统设置框命令
        /// </summary>
        private RelayCommand showSettingsCommand;
        public RelayCommand ShowSettingsCommand
        {
            get
            {
                if (showSettingsCommand == null)
                {
                    showSettingsCommand = new RelayCommand(view.ShowSettingsWindow);
                }
                return showSettingsCommand;
            }
        }

        /// <summary>
        /// 显示关于我们框命令
        /// </summary>
        private RelayCommand showAboutUsCommand;
        public RelayCommand ShowAboutUsCommand
        {
            get
            {
                if (showAboutUsCommand == null)
                {
                    showAboutUsCommand = new RelayCommand(view.ShowAboutUsWindow);
                }
                return showAboutUsCommand;
            }
        }

        /// <summary>
        /// 删除用户数据
        /// </summary>
        private RelayCommand deleteUserDataCmd;

        /// <summary>
        /// 获取删除用户数据命令
        /// </summary>
        public RelayCommand DeleteUserDataCmd
        {
            get 
            {
                if (this.deleteUserDataCmd == null)
                {
                    // Runs DeleteUserDataCmdExecute, which asks for confirmation before anything
                    // is deleted.
                    this.deleteUserDataCmd = new RelayCommand(this.DeleteUserDataCmdExecute);
                }
                return deleteUserDataCmd; 
            }
        }
        #region 托盘提醒

        private RelayCommand showTaskbarNotifierCmd;
        /// <summary>
        /// 显示通知提醒命令
        /// </summary>
        public RelayCommand ShowTaskbarNotifierCmd
        {
            get
            {
                if (showTaskbarNotifierCmd == null)
                {
                    // Shows the tray notification window through the view; the clear-all and
                    // left-click commands below act on App.TaskbarNotifier instead.
                    showTaskbarNotifierCmd = new RelayCommand(view.ShowTaskbarNotifierWindow);
                }
                return showTaskbarNotifierCmd;
            }
        }
        #endregion


        /// <summary>
        /// 显示键盘框命令
        /// </summary>
        private RelayCommand showKeyboardCommand;
        public RelayCommand ShowKeyboardCommand
        {
            get
            {
                if (showKeyboardCommand == null)
                {
                    showKeyboardCommand = new RelayCommand(view.ShowKeyboardWindow);
                }
                return showKeyboardCommand;
            }
        }

        /// <summary>
        /// 显示工具框命令
        /// </summary>
        private RelayCommand showModuleBoxWindowCommand;
        public RelayCommand ShowModuleBoxWindowCommand
        {
            get
            {
                if (showModuleBoxWindowCommand == null)
                {
                    showModuleBoxWindowCommand = new RelayCommand(view.ShowModuleBoxWindow);
                }
                return showModuleBoxWindowCommand;
            }
        }

        /// <summary>
        /// 显示行情服务器列表窗口
        /// </summary>
        private RelayCommand showQuoteServerListCmd;
        public RelayCommand ShowQuoteServerListCmd
        {
            get
            {
                if (showQuoteServerListCmd == null)
                {
                    showQuoteServerListCmd = new RelayCommand(view.ShowQuoteServerListWindow);
                }
                return showQuoteServerListCmd;
            }
        }

        /// <summary>
        /// 设置备注命令
        /// </summary>
        private RelayCommand setNoteCmd;
        public RelayCommand SetNoteCmd
        {
            get
            {
                if (setNoteCmd == null)
                {
                    setNoteCmd = new RelayCommand(view.ShowSetNoteCmdWindow);
                }
                return setNoteCmd;
            }
        }

        /// <summary>
        /// 保存布局命令
        /// </summary>
        private RelayCommand saveLayoutCommand;
        public RelayCommand SaveLayoutCommand
        {
            get
            {
                if (saveLayoutCommand == null)
                {
                    // Layout saving and restoring are done entirely by the view.
                    saveLayoutCommand = new RelayCommand(view.SaveLayout);
                }
                return saveLayoutCommand;
            }
        }

        /// <summary>
        /// 恢复布局命令
        /// </summary>
        private RelayCommand restoreLayoutCommand;
        public RelayCommand RestoreLayoutCommand
        {
            get
            {
                if (restoreLayoutCommand == null)
                {
                    restoreLayoutCommand = new RelayCommand(view.RestoreDefaultLayout);
                }
                return restoreLayoutCommand;
            }
        }

        /// <summary>
        /// 是否显示状态栏
        /// </summary>
        public bool StatusBarIsVisible
        {
            // The value lives in the global settings, so other code reading SysGlobals sees the
            // change. Changes made elsewhere raise no notification here.
            get { return SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.StatusBarIsVisible; }
            set
            {
                SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.StatusBarIsVisible = value;
                RaisePropertyChanged("StatusBarIsVisible");
            }
        }
        /// <summary>
        /// 托盘NotifyIcon左键命令
        /// </summary>
        private RelayCommand<System.Windows.Input.MouseButtonEventArgs> notifyIconShowCmd;
        public RelayCommand<System.Windows.Input.MouseButtonEventArgs> NotifyIconShowCmd
        {
            get
            {
                if (notifyIconShowCmd == null)
                {
                    notifyIconShowCmd = new RelayCommand<System.Windows.Input.MouseButtonEventArgs>(NotifyIconShowCmdExecute);
                }
                return notifyIconShowCmd;
            }
        }

        private RelayCommand notifyIconClearAllCmd;

        /// <summary>
        /// 托盘菜单清除所有提醒命令
        /// </summary>
        public RelayCommand NotifyIconClearAllCmd
        {
            get
            {
                if (notifyIconClearAllCmd == null)
                {
                    notifyIconClearAllCmd = new RelayCommand(NotifyIconClearAllCmdExecute);
                }
                return notifyIconClearAllCmd;
            }
        }

        /// <summary>
        /// 托盘菜单退出命令
        /// </summary>
        private RelayCommand notifyIconExitCmd;
        public RelayCommand NotifyIconExitCmd
        {
            get
            {
                if (notifyIconExitCmd == null)
                {
                    notifyIconExitCmd = new RelayCommand(NotifyIconExitCmdExecute);
                }
                return notifyIconExitCmd;
            }
        }

        /// <summary>
        /// 菜单项点击命令
        /// </summary>
        private RelayCommand<object> menuItemCommand;
        public RelayCommand<object> MenuItemCommand
        {
            get
            {
                if (menuItemCommand == null)
                {
                    // The parameter must be non-null, since ToString is called on it before it is
                    // passed to ClientUtils.ExploerUrl.
                    menuItemCommand = new RelayCommand<object>((url) => ClientUtils.ExploerUrl(url.ToString()));
                }
                return menuItemCommand;
            }
        }
        /// <summary>
        /// UI是否锁定
        /// </summary>
        public bool LockDockUI
        {
            // Same pattern as StatusBarIsVisible: global setting, notification only when set
            // through this property.
            get { return SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.LockDockUI; }
            set
            {
                SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.LockDockUI = value;
                RaisePropertyChanged("LockDockUI");
            }
        }

        /// <summary>
        /// 锁定UI命令
        /// </summary>
        private RelayCommand<bool> lockDockUICommand;
        public RelayCommand<bool> LockDockUICommand
        {
            // Passes the bound bool to view.LockDockUI; this command does not itself set the
            // LockDockUI property.
            get { return lockDockUICommand ?? (lockDockUICommand = new RelayCommand<bool>(view.LockDockUI)); }
        }

        /// <summary>
        /// 版本命令
        /// </summary>
        private RelayCommand updateVersionCmd;

        public RelayCommand UpdateVersionCmd
        {
            get 
            {
                if (updateVersionCmd == null)
                {
                    updateVersionCmd = new RelayCommand(UpdateVersionCmdExecute);
                }
                return updateVersionCmd; 
            }
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        public TradePeakViewModel(ITradePeakView viewProvider)
        {
            // Must be non-null before any command getter runs, because those getters bind to its
            // methods.
            view = viewProvider;
        }
        /// <summary>
        /// 版本升级
        /// </summary>
        private void UpdateVersionCmdExecute()
        {
            // Runs on the thread pool so the UI stays responsive. Exceptions inside the task are
            // not observed by this method.
            System.Threading.Tasks.Task.Run(() =>
            {
                VersionHelper.CheckVersionUpdate(true);
            });
        }

        /// <summary>
        /// 删除用户数据执行体
        /// </summary>
        private void DeleteUserDataCmdExecute()
        {
            // With ConfigPath A, SettingsPath B and user name U, the path is "A\B\U". It is built
            // before the try, so errors here are not caught by it.
            String dataPath = String.Format("{0}\\{1}\\{2}", SystemConfig.GetAppSetting("ConfigPath"), SystemConfig.GetAppSetting("SettingsPath"), SysGlobals.CurrentUser.UserName);

            try
            {
                Nullable<bool> nullResult = view.DeleteUserDataWindow("是否删除历史配置？");
                // A null result from the confirmation window counts as no.
                if (nullResult ?? false)
                {
                    DeleteUserData(dataPath);
                }
            }
            catch (Exception ex)
            {
                // Errors from deletion, such as a missing folder or a locked file, end up here as
                // a message.
                ClientMessage.ShowMessage(String.Format("删除历史配置失败:{0}", ex.Message));
            }
           
        }


        /// <summary>
        /// 删除用户数据
        /// </summary>
        private  void DeleteUserData(string strPath)
        {
            //先删除文件夹  
            if (System.IO.Directory.GetDirectories(strPath).Length > 0)
            {
                // Subfolders are deleted recursively; the user folder itself is kept, only
                // emptied.
                foreach (var s in System.IO.Directory.GetDirectories(strPath))
                {
                    System.IO.Directory.Delete(s,true);
                }
            }
            //删除文件  
            if (System.IO.Directory.GetFiles(strPath).Length > 0)
            {
                // A read-only or locked file throws and stops the loop; anything already deleted
                // stays deleted.
                foreach (var s in System.IO.Directory.GetFiles(strPath))
                {
                    System.IO.File.Delete(s);
                }
            }
        }

        /// <summary>
        /// NotifyIcon图标左键单击事件执行体
        /// </summary>
        private void NotifyIconShowCmdExecute(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only the left button acts; other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                TaskbarNotifierView notifier = App.TaskbarNotifier;
                notifier.Notify();
                // Notify is called before Activate, so the notifier window is also brought to the
                // front.
                notifier.Activate();
            }

        }

        /// <summary>
        /// 托盘菜单清除所有提醒执行体
        /// </summary>
        private void NotifyIconClearAllCmdExecute()
        {
            // Content is cleared first, then the notifier is hidden whether or not it is currently
            // visible.
            App.TaskbarNotifier.NotifyContent.Clear();
            App.TaskbarNotifier.ForceHidden();
        }

        /// <summary>
        /// 托盘菜单退出命令执行体
        /// </summary>
        private void NotifyIconExitCmdExecute()
        {
            // Passes true as the dialog result to the closing request raised by the base class.
            OnClosingRequest(new DialogEventArgs(true));
        }
    }

    #region 对话框事件类
    /// <summary>
    /// Carries a three-state dialog result (true, false or null) with a closing request.
    /// </summary>
    public class DialogEventArgs : EventArgs
    {
        public Nullable<bool> DialogResult { set; get; }

        public DialogEventArgs(Nullable<bool> dialogResult)
        {
            DialogResult = dialogResult;
        }
    }
    #endregion
}
