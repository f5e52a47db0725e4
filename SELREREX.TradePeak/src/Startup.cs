/*
 * Entry point that starts the WPF App only after other copies of the program are dealt with. Main
 * sets the working folder and runs a Visual Basic application-model wrapper. The wrapper's
 * OnStartup asks the user to end every other process with the same executable name, and starts App
 * only if all of them were ended. OnStartupNextInstance brings the existing main or login window
 * forward, and relaunches or ends processes when no usable window exists.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;
using System.Windows;
using SELREREX.TradePeak.Views;
using System.Diagnostics;
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak
{
    public class Startup
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The config folders of App.config are relative, so they are taken under the
            // program's folder however it was started (for example again by the updater, from %TEMP%).
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The wrapper's Run drives startup through the OnStartup override below.
            SingleInstanceApplicationWrapper wrapper = new SingleInstanceApplicationWrapper();
            wrapper.Run(args);
        }
    }

    public class SingleInstanceApplicationWrapper : WindowsFormsApplicationBase
    {
        private App app;

        public SingleInstanceApplicationWrapper()
        {
            this.IsSingleInstance = false;
        }

        /// <summary>
        /// App.Run blocks until the WPF app exits; returning false then stops the application model
        /// from running its own Windows Forms loop.
        /// </summary>
        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            if (KillProcess())
            {
                app = new App();
                app.Run();
            }
            return false;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            try
            {
                //获取当前进程中本程序的进程
                Process current = Process.GetCurrentProcess();
                //如果进程不存在或进程中没有待响应的主窗口
                if (current.MainWindowHandle == IntPtr.Zero || !current.Responding)
                {
                    // There is no window to bring forward, so other copies of the program are
                    // offered for termination.
                    KillProcess(); //结束当前进程
                    return; //返回
                }

                // Null when there is no main window or it is not a TradePeak window; the program
                // is then relaunched.
                Views.TradePeak mainWindow = Application.Current.MainWindow as Views.TradePeak;
                if (mainWindow == null)
                {
                    //如果没启动，则启动
                    string name = "SELREREX.TradePeak";
                    Process[] temp = Process.GetProcessesByName(name);
                    if (temp.Length > 0 && MessageBox.Show("是否关闭进程中之前运行的系统？", "系统提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        foreach (Process Temp in Process.GetProcessesByName(name))
                        {
                            Temp.Kill();
                        }
                    }

                    // Stripping ".vshost" launches the real executable when the program runs under
                    // the Visual Studio host process.
                    Process.Start(Process.GetCurrentProcess().MainModule.FileName.Replace(".vshost", ""));
                    return;
                }

                // Before login, the login window held by the main window is brought forward
                // instead; if it is null, nothing further happens.
                if (mainWindow.IsLoggedIn)
                {
                    if (mainWindow.WindowState == WindowState.Minimized)
                    {
                        mainWindow.WindowState = WindowState.Normal;
                    }
                    //显示
                    mainWindow.Show();
                    //窗口置前
                    mainWindow.Activate();
                }
                else
                {
                    if (mainWindow.loginWindow == null) return;
                    if (mainWindow.loginWindow.WindowState == WindowState.Minimized)
                    {
                        mainWindow.loginWindow.WindowState = WindowState.Normal;
                    }
                    //显示
                    mainWindow.loginWindow.Show();
                    //窗口置前
                    mainWindow.loginWindow.Activate();
                }

                // If the main window is still hidden or minimized after this, other copies are
                // offered for termination.
                if (!mainWindow.IsVisible || mainWindow.WindowState == WindowState.Minimized)
                {
                    //异常情况直接结束进程
                    KillProcess();
                }
            }
            catch
            {
                //异常情况直接结束进程
                KillProcess();
            }
        }

        /// <summary>
        /// 强制结束进程
        /// </summary>
        private bool KillProcess()
        {
            // Stays true unless the user declines to end another instance or an exception occurs.
            // For example, with two other copies running, answering Yes and then No ends the first
            // and returns false, so App is not started.
            bool ret = true;

            try
            {
                //获取当前进程中本程序的进程文件名
                string name = Process.GetCurrentProcess().MainModule.ModuleName;
                //去掉扩展名
                name = name.Replace(".vshost.exe", "");
                name = name.Replace(".exe", "");
                //遍历所有运行程序
                Process[] temp = Process.GetProcessesByName(name);

                //判断有多个进程在运行
                if (temp.Length > 0)
                {
                    foreach (Process Temp in temp)
                    {
                        //根据进程ID排除当前进程，结束其它进程
                        if (Temp.Id != Process.GetCurrentProcess().Id)
                        {
                            // The user is asked once for each other process.
                            if (MessageBox.Show("是否关闭进程中之前运行的系统？\r\n\r\n点击【是】之后请重新打开系统。", "系统提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                Temp.Kill();
                            }
                            else
                            {
                                ret = false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { 
                ret = false;
            }
            return ret;
        }
    }
}
