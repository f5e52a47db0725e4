/*
 * Downloads the update package into the temp folder while showing progress and the change-log
 * page, then installs it over the application and restarts it. Loading the window starts the
 * asynchronous download into _tempPath. When the download completes, it either installs at once if
 * IsAutoRestartWhenUpdated is set, or enables the button panel, whose OK button installs.
 * Installing copies the package into AppStartupDirectory, closes running instances after
 * confirmation, extracts it to an Update subfolder, copies that over the directory and starts
 * AppStartupFileName. Closing the window cancels the download, and every install attempt ends the
 * process.
 */
using System;
using System.Threading;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Diagnostics;
using System.ComponentModel;
using SELREREX.Utility.Common;
using System.IO.Compression;
using System.Windows.Interop;

namespace SELREREX.Updater
{
    /// <summary>
    ///     Interaction logic for UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : Window
    {
        private UpdateInfo _updateInfo;
        private string _tempPath;
        private WebClient _webClient;

        public UpdateWindow(UpdateInfo updateInfo)
        {
            InitializeComponent();
            _updateInfo = updateInfo;
            // Work starts on Loaded, so the window is visible before the download begins.
            Loaded += DownloadUpdateWindow_Loaded;
            Closing += DownloadUpdateWindow_Closing;
        }

        private void DownloadUpdateWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_updateInfo == null)
                {
                    MessageBox.Show("更新程序参数错误！", Title);
                    return;
                }

                Title = string.Format("{0}更新程序", _updateInfo.AppTitle);

                try
                {
                    // A failing change-log page is ignored so it cannot stop the download.
                    webBrowser.Navigate(_updateInfo.ChangeLogURL);
                }
                catch
                {
                }
                if (_updateInfo.IsAutoRestartWhenUpdated)
                {
                    // Auto-restart installs without asking, so the buttons are hidden.
                    panelButton.Visibility = Visibility.Collapsed;
                }

                _webClient = new WebClient();
                var downloadUri = new Uri(_updateInfo.DownloadURL);

                // GetFileName may make a synchronous HEAD request, so the temp file takes the
                // server's name for the package.
                _tempPath = Path.Combine(Path.GetTempPath(), UpdaterHelper.GetFileName(_updateInfo.DownloadURL));

                _webClient.DownloadProgressChanged += OnDownloadProgressChanged;
                _webClient.DownloadFileCompleted += OnDownloadComplete;
                _webClient.DownloadFileAsync(downloadUri, _tempPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("下载文件失败！{0} ", _updateInfo.DownloadURL), Title);
                ex.ToString();
                Environment.Exit(0);
            }
        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }
        private void OnDownloadComplete(object sender, AsyncCompletedEventArgs e)
        {
            // Cancellation comes from Closing; the window is going away, so nothing is installed.
            if (e.Cancelled)
            {
                return;
            }

            if (e.Error != null)
            {
                MessageBox.Show(string.Format("下载文件失败！{0} ", _updateInfo.DownloadURL), Title);
                Environment.Exit(0);
            }

            if (_updateInfo.IsAutoRestartWhenUpdated)
            {
                RunMainApplication();
            }
            else
            { 
                // In manual mode the OK button becomes usable only once the file is fully
                // downloaded.
                panelButton.IsEnabled = true;
            }
        }

        private void DownloadUpdateWindow_Closing(object sender, CancelEventArgs e)
        {
            _webClient.CancelAsync();
        }

        private void RunMainApplication()
        {
            try
            {
                //更新逻辑
                string fileName = Path.Combine(_updateInfo.AppStartupDirectory, UpdaterHelper.GetFileName(_updateInfo.DownloadURL));
                // This is the extraction folder; it is cleared first because
                // ZipFile.ExtractToDirectory fails when a target file already exists.
                string filePath = Path.Combine(_updateInfo.AppStartupDirectory, "Update");
                
                System.IO.File.Copy(_tempPath, fileName, true);

                FileHelper.DeleteDirectory(filePath);
                try
                {
                    string processName = "SELREREX.TradePeak";

                    Process[] ps = Process.GetProcessesByName(processName);

                    // Running instances are killed so their files can be overwritten. Declining
                    // returns early, but the finally block still ends the updater.
                    if(ps.Length>0)
                    {
                        if (MessageBox.Show(this,"系统升级前将关闭当前运行的系统，是否继续？","系统提示", MessageBoxButton.YesNo)== MessageBoxResult.Yes)
                        {

                            foreach (var process in Process.GetProcessesByName(processName))
                            {
                                process.Kill();
                            }
                        } 
                        else
                        {
                            return;
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                ZipFile.ExtractToDirectory(fileName, filePath);

                // Killed processes may still hold file locks, so the copy is retried every 100 ms.
                // trytime runs from 1 to 100, and the hundredth failure rethrows, after about ten
                // seconds in all.
                int trytime = 0;
                while (trytime++ < 100)
                {
                    try
                    {
                        FileHelper.DirectoryCopy(filePath, _updateInfo.AppStartupDirectory, true);
                        break;
                    }
                    catch
                    {
                        if (trytime >= 100) throw;
                        System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));
                    }
                }
                FileHelper.DeleteDirectory(filePath);
                //启动
                var startInfo = new ProcessStartInfo
                {
                    FileName =_updateInfo.AppStartupFileName,
                    UseShellExecute = false,
                    WorkingDirectory =_updateInfo.AppStartupDirectory
                };

                var proc = Process.Start(startInfo);

                // Waits until the restarted program is idle for input before the updater exits.
                if (proc != null) proc.WaitForInputIdle();
            }
            catch (Exception ex)
            {
                MessageBox.Show("升级失败，请新打开重试");
                throw ex;
            }
            finally
            {
                // Shuts the application down on its dispatcher thread, then Environment.Exit ends
                // the process, so an exception rethrown by the catch never reaches a caller.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    Application.Current.Shutdown();
                }));
                Environment.Exit(Environment.ExitCode);
            }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void ShowException(Exception ex)
        {
            MessageBox.Show(ex.ToString());
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            RunMainApplication();
        }
    }
}
