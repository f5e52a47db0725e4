/*
 * Starts the updater from its first command-line argument. That argument is a Base64 string that
 * Serializer decompresses and XML-deserializes into an UpdateInfo, which then drives a new
 * UpdateWindow. With no argument it shows a parameter-error message and shuts down. Any exception
 * thrown here is shown in full and ends the process.
 */
using System;
using System.Windows;
using SELREREX.Utility.Common;
using System.Diagnostics;
using System.Windows.Controls;

namespace SELREREX.Updater
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            GetStartupArg(e);
        }

        private void GetStartupArg(StartupEventArgs e)
        {
            try
            {
                string arg = string.Empty;

                if (e.Args.Length > 0)
                {
                    arg = e.Args[0];
                }

                // No arguments leave arg empty, so a missing first argument and an empty one both
                // take the error branch.
                if (!string.IsNullOrEmpty(arg))
                {
                    var updateInfo = Serializer.XMLDeserializeAndDecompressFromBase64<UpdateInfo>(arg);
                    new UpdateWindow(updateInfo).Show();
                }
                else
                {
                    MessageBox.Show("更新程序参数错误！");
                    Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("更新程序发生错误：{0}", ex.ToString()));
                Environment.Exit(Environment.ExitCode);
            }
        }

        /// <summary>
        /// Calls to this exist only in DEBUG builds. It builds a sample UpdateInfo and encodes it
        /// with the inverse of the decoding in GetStartupArg.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugUpdater(ref string arg)
        {
            UpdateInfo updateInfo = new UpdateInfo();
            updateInfo.DownloadURL = @"http://updates.example/TradePeak.zip";
            updateInfo.ChangeLogURL = @"http://updates.example/releasenotes.htm";
            updateInfo.AppName = "TradePeak";
            updateInfo.AppTitle = "综合交易平台";
            updateInfo.InstalledVersion=new Version("1.8.1.3");
            arg=Serializer.XMLSerializeAndCompressToBase64(updateInfo);
        }
    }
}
