/*
 * Checks with the trade service whether a newer client version must be installed and, if so,
 * launches a separate updater and ends this process. CheckVersionUpdate(bool) first stores the
 * public IP in SysGlobals.PublicIP and then calls the out overload. That overload sends the IP and
 * the installed version to CheckVersion and, for a forced update with a URL, loads the update
 * description from that URL. StartUpdate serializes that description and copies the updater folder
 * to the temp directory. It then starts the updater from there with the description as its
 * argument, and finally shuts down the application.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using SELREREX.Updater;
using SELREREX.Utility.Common;
using SELREREX.Utility.Log;
using CppBllWrapper;

namespace SELREREX.TradePeak.Common
{
    public class VersionHelper
    {
        /// <summary>
        /// With the pre-increment test below, the loop body runs for attempt 1 and 2 only, so at
        /// most two CheckVersion calls are made.
        /// </summary>
        private const int CheckVersionTimes = 3;
        /// <summary>
        /// 检查版本更新
        /// </summary>
        /// <param name="isPrompt">是否提示用户，是否更新</param>
        public static void CheckVersionUpdate(bool isPrompt = false)
        {
            //获取公共的IP
            SysGlobals.PublicIP = ClientUtils.GetPublicIP(System.Configuration.ConfigurationManager.AppSettings["PublicIpUrl"]);

            SELREREX.Updater.UpdateInfo serverUpdateInfo = null;
            // True only for a forced update that came with a URL; serverUpdateInfo is set only on
            // that path.
            if (CheckVersionUpdate(out serverUpdateInfo))
            {
                // With isPrompt false the update starts without asking. The callers run this on a
                // pool thread, so the question is asked on the UI thread.
                if (!isPrompt || Application.Current.Dispatcher.Invoke(() => MessageBox.Show(Application.Current.MainWindow, "有新的版本可升级，是否立即升级？", "系统提示", MessageBoxButton.YesNo)) == MessageBoxResult.Yes)
                {
                    //启动升级程序
                    StartUpdate(serverUpdateInfo);
                }
            }
            else
            {
                // Without prompting, a check that finds nothing is silent.
                if (isPrompt)
                    SELREREX.Utility.Common.ClientMessage.ShowMessage("没有新的版本可升级。");
            }
        }

        /// <summary>
        /// 检查版本更新
        /// </summary>
        /// <returns>true有新版更新，false没有可更新的版本</returns>
        public static bool CheckVersionUpdate(out SELREREX.Updater.UpdateInfo serverUpdateInfo)
        {
            bool ret = false;

            int attempt = 0;
            int interval = 100;
            CppBllWrapper.UpdateInfo bllUpdate = null;

            ITradeServiceClr bll = CServiceFactory.CreateService();
            Version installedVersion = UpdaterHelper.GetInstalledVersion(Assembly.GetEntryAssembly());
            serverUpdateInfo = null;
            // The assignment increments attempt before the comparison.
            while ((attempt = attempt + 1) < CheckVersionTimes)
            {
                CallResult cr = bll.CheckVersion(SysGlobals.PublicIP, string.Format("{0}", installedVersion), out bllUpdate);
                // A call also counts as done when it failed but still returned update data with a
                // URL.
                if (cr.Succcess || (bllUpdate != null && !string.IsNullOrEmpty(bllUpdate.updateUrl)))
                {
                    break;
                }
                else
                {
                    Logger.Error(string.Format("{0}({1})", cr.errMsg, cr.errCode));
                }
                // Waits attempt × 100 ms, that is 100 ms and then 200 ms. The second wait also
                // runs after the last attempt, before the loop ends.
                Thread.Sleep(attempt * interval);
            }

            // Reached only when no attempt broke out, leaving attempt at 3.
            if (attempt >= CheckVersionTimes)
            {
                // After this message the method goes on and still reads whatever bllUpdate the
                // last attempt returned.
                SELREREX.Utility.Common.ClientMessage.ShowMessage("连接服务器超时");
            }

            // An update that is not flagged Force is ignored: the method returns false and
            // serverUpdateInfo stays null.
            if (bllUpdate == null || !bllUpdate.Force)
                return ret;

            serverUpdateInfo = UpdaterHelper.CheckForUpdate(bllUpdate.updateUrl);
            ret = !string.IsNullOrEmpty(bllUpdate.updateUrl);
            return ret;
        }

        public static void StartUpdate(SELREREX.Updater.UpdateInfo updateInfo)
        {
            try
            {
                updateInfo.AppStartupDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // Strips any ".vshost" text from the running module's full path so that the path
                // points at the application's own executable.
                updateInfo.AppStartupFileName = Process.GetCurrentProcess().MainModule.FileName.Replace(".vshost", "");//获取模块的完整路径


                // The whole update description travels as one command-line argument: XML,
                // compressed, then Base64.
                string tempInfo = Serializer.XMLSerializeAndCompressToBase64(updateInfo);

                string sourceUpdaterPath = System.IO.Path.Combine(updateInfo.AppStartupDirectory, "TBUpdater");
                string newUpdaterPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TBUpdater");

                // The updater runs from this temp copy, not from the TBUpdater folder inside the
                // application directory.
                FileHelper.DirectoryCopy(sourceUpdaterPath, newUpdaterPath, true);

                Process pe = new Process();
                pe.StartInfo.FileName = System.IO.Path.Combine(newUpdaterPath, "SELREREX.Updater.exe");
                pe.StartInfo.Arguments = tempInfo;
                pe.Start();
                // Waits until the updater's message loop is idle before this application is shut
                // down below.
                pe.WaitForInputIdle();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                throw;
            }
            finally
            {
                // The finally block runs whether or not the updater started: Shutdown is called on
                // the UI thread through the dispatcher, and the process then exits.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    Application.Current.Shutdown();

                }));
                Environment.Exit(Environment.ExitCode);
            }
        }

    }
}
