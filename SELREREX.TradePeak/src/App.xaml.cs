/*
 * Boots the WPF client and hosts its app-wide services. OnStartup starts a background version
 * check, hooks the two global exception handlers, subscribes to IndicatorInfo messages, loads
 * settings, applies language and theme, then opens the main window; any exception on that path is
 * logged and ends the process. IndicatorInfo messages arrive through the MvvmLight messenger and
 * are shown in one shared taskbar notifier window, which is created on first use. OnExit drops the
 * messenger subscription.
 */
using System;
using System.Linq;
using System.Windows;
using SELREREX.Utility.Log;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Models;
using SELREREX.Utility.Sound;
using SELREREX.TradePeak.Common;
using SELREREX.Utility;
using SELREREX.TradePeak.Panels;
using SELREREX.TradePeak.Views;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Controls;

namespace SELREREX.TradePeak
{
    public class App : Application
    {
        /// <summary>
        /// Static so every notification goes to the same popup window; it is filled lazily by the
        /// TaskbarNotifier getter.
        /// </summary>
        private static TaskbarNotifierWindow taskbarNotifier;
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                //启动线程检查版本更新
                Task.Run(() =>
                {
                    // Runs off the UI thread so startup does not wait on the update check.
                    VersionHelper.CheckVersionUpdate(false);
                });

                base.OnStartup(e);

                // Handlers are attached before settings and windows are built, so exceptions
                // raised once the app is running are logged.
                ProcessException();

                RegisterMessenger();

                InitSystem();

                ShowMainWindow();
            }
            catch (Exception ex)
            {
                Logger.Error("未处理的异常:", ex);
                // Ends the process instead of returning, so no window is left up after a failed
                // startup.
                Environment.Exit(0);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            UnregisterMessenger();

            base.OnExit(e);
        }

        private void InitSystem()
        {
            // The default theme dictionary is merged first, before ThemeFactory switches to the
            // configured theme.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("/SELREREX.TradePeak;component/Themes/Default/Default.xaml", UriKind.Relative) });

 
            // Must run before the next two lines, which read language and theme from
            // SysGlobals.GlSysSettings.
            LoadConfigs();
            LanguageFactory.GetCulture(CommonHelper.LanguageToString(SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.SysLanguage));
            ThemeFactory.ChangeTheme(CommonHelper.ThemeTypeToString(SysGlobals.GlSysSettings.SysFacadeSettings.SysThemeSettings.SysThemeType));

        }

        private void LoadConfigs()
        {
            SysGlobals.GlSysSettings = Serializer.XmlDeserializerFromFile<SysSettings>(SystemConfig.SysSettingsFile);//在UI本地加载系统配置文件
            // When deserialization yields null, default settings take over.
            if (SysGlobals.GlSysSettings == null)
            {
                SysGlobals.GlSysSettings = new SysSettings();
            }

            //初始化声音列表
            SoundSettings ss = SysGlobals.GlSysSettings.SysBaseSettings.SysSoundSettings;
            // A null or empty saved sound list falls back to SoundHelper's list; either way, the
            // assignment after this block makes SoundHelper and the settings share one list
            // object.
            if (ss.SoundList == null || ss.SoundList.Count <= 0)
            {
                ss.SoundList = SoundHelper.SoundList;
            }
            SoundHelper.SoundList = ss.SoundList;

        }

        private void ShowMainWindow()
        {
            Task.Run(() =>
                {
                    // Played on a background task so window creation is not held up by the sound.
                    SoundHelper.PlaySound(SoundIDs.Start);
                });

            SELREREX.TradePeak.Views.TradePeak wnd = new Views.TradePeak()
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
            };

            wnd.Show();
        }

        private void RegisterMessenger()
        {
            Messenger.Default.Register<IndicatorInfo>(this, ShowNotifyMessage);
        }

        private void UnregisterMessenger()
        {
            Messenger.Default.Unregister<IndicatorInfo>(this);
        }

        private void ProcessException()
        {
            // The dispatcher handler covers exceptions on the UI thread; the AppDomain handler
            // covers other threads.
            Application.Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Current_DispatcherUnhandledException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marks the exception handled so the application keeps running after a UI-thread
            // error.
            e.Handled = true;
            try
            {
                Logger.Error("主线程异常:", e.Exception);
            }
            catch
            {
                // If logging itself fails, the error is shown to the user instead.
                MessageBox.Show(e.Exception.ToString());
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // This event cannot mark the exception handled; if ExceptionObject is not an
                // Exception, the cast yields null and null is logged.
                Logger.Error("非主线程异常:", e.ExceptionObject as Exception);
            }
            catch
            {
                MessageBox.Show(string.Format("{0}", e.ExceptionObject as Exception));
            }
        }

        //弹出气泡窗口进行消息的显示
        private void ShowNotifyMessage(IndicatorInfo msg)
        {
            // The messenger may deliver on any thread, so display is queued on the UI dispatcher.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    ShowNotifier(msg.Title, msg.StatusInfo);
                }));
        }

        /// <summary> 提示窗口 </summary>
        public static TaskbarNotifierWindow TaskbarNotifier
        {
            get
            {
                // The first access creates and shows the window; every later call reuses it.
                if (taskbarNotifier == null)
                {
                    InitNotifierWindow();
                }
                return taskbarNotifier;
            }
        }

        /// <summary> 初始化Notifier窗体 </summary>
        private static void InitNotifierWindow()
        {
            taskbarNotifier = new TaskbarNotifierWindow();
            // Each notification is displayed for 5000 ms.
            taskbarNotifier.StayOpenMilliseconds = 5000;//显示时间
            taskbarNotifier.ClearAfterClose = false;
            taskbarNotifier.Show();
        }

        /// <summary> 显示Notifier窗体 </summary>
        private static void ShowNotifier(string msgTitle, string msgContent)
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // Inserted at index 0 so the newest message comes first; both lines run on the
                // dispatcher because the notifier is a WPF window.
                TaskbarNotifier.NotifyContent.Insert(0, new NotifyObject(msgContent, msgTitle));
                TaskbarNotifier.Notify();
            }));
        }
    }
}
