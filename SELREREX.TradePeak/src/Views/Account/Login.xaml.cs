/*
 * Login window: the constructor binds a LoginViewModel that gets this window as its IWindowView,
 * subscribes to its ClosingRequest, then calls ShowWindows with ViewName.None to place the first
 * keyboard focus. The view model can call ShowWindows back; only UserRegister and None are handled
 * here, and the result is always null. The link handlers open external pages through
 * ClientUtils.ExploerUrl.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Account;
using System.Diagnostics;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Controls;
using SELREREX.Utility.Common;
using System.Reflection;
using SELREREX.Utility.Log;

namespace SELREREX.TradePeak.Views.Account
{
    public partial class Login : BaseWindow, IWindowView
    {
        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are compiled only in DEBUG builds;
        /// it fills the credentials only when no user name is set yet.
        /// </summary>
        [Conditional("DEBUG")]
        private void FillTestUser()
        {
            if (string.IsNullOrEmpty(ViewModel.MyUser.UserName))
            {
                ViewModel.MyUser.UserName = "demo_user";
                ViewModel.MyUser.Password = "PASSWORD_PLACEHOLDER";
            }
        }
        public LoginViewModel ViewModel
        {
            get
            {
                return this.DataContext as LoginViewModel;
            }
        }

        public Login()
        {
            InitializeComponent();
            this.DataContext = new LoginViewModel(this);

            ViewModel.ClosingRequest += new EventHandler<DialogEventArgs>(ViewModel_ClosingRequest);
            // The current user name is passed so the focus step can choose between the user-name
            // box and the password box.
            ShowWindows(ViewName.None, ViewModel.MyUser.UserName);
        }

        void ViewModel_ClosingRequest(object sender, DialogEventArgs e)
        {
            if (e.DialogResult == true)
            {
                // Setting DialogResult closes the window when it was opened with ShowDialog; false
                // or null results keep it open.
                this.DialogResult = true;
            }

        }

        private void ForgetPwdLink_Click(object sender, RoutedEventArgs e)
        {
            ClientUtils.ExploerUrl(@"http://my.vendor.example/index.php?app=public&mod=Passport&act=findPassword");
        }

        private void probation_Click(object sender, RoutedEventArgs e)
        {
            ClientUtils.ExploerUrl(@"http://www.vendor.example/software/super.html");
        }

        private void SfDownloadLink_Click(object sender, RoutedEventArgs e)
        {
            ClientUtils.ExploerUrl("http://downloads.vendor.example/releasenotes.htm");
        }

        public bool? ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
        {
            bool? ret = null;
            switch (viewName)
            {
                case ViewName.UserRegister:
                    MessageBox.Show("暂未开放注册，如需申请测试账户，请联系客服000-00000000，或者搜索微信号：demo_support，关注“示例金融官方”微信");
                    break;
                case ViewName.None:
                    try
                    {
                        System.Windows.Threading.Dispatcher dispather = System.Windows.Application.Current.Dispatcher;
                        // Queued with BeginInvoke so the focus change runs after the constructor
                        // has returned and the controls can accept focus.
                        Action doSomething = () =>
                        {
                            loginGrid.IsEnabled = true;
                            //Mantis 904: [客户端v1.0.0.29]只有用户名和密码两个文本框，账号框为可下拉编辑文本框，
                            //如果用户名文本框中没有文字，光标在账号框；反之，光标直接转入密码框
                            
                            var str = (string)outParameter;
                            if (string.IsNullOrEmpty(str))
                            {
                                // ControlHelper.GetEditableTextBox reaches the text box inside the
                                // editable combo box, so the caret can go after any existing text.
                                TextBox tb = ControlHelper.GetEditableTextBox(cbTbUserName);
                                tb.Focus();
                                tb.Select(tb.Text.Length, 0);
                                tb.ScrollToEnd();
                            }
                            else
                            {
                                // PasswordBox has no public Select, so its non-public
                                // Select(start, length) is found by reflection; start at
                                // Password.Length with length 0 puts the caret after the last
                                // character.
                                MethodInfo selectMethod = pbTbPwd.GetType().GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic);
                                selectMethod.Invoke(pbTbPwd, new object[] { pbTbPwd.Password.Length, 0 });
                                pbTbPwd.Focus();
                            }
                        };
                        dispather.BeginInvoke(doSomething);
                    }
                    catch (Exception ex)
                    {
                        // Only failures while queueing are caught here; exceptions inside the
                        // queued action run later on the dispatcher.
                        Logger.Error(string.Format("登录界面设置焦点异常:{0}",ex.ToString()));
                    }
                    break;
            }
            return ret;
        }

        public void HideWindows(ViewName viewName)
        {
        }


        public void ZoomWindow(bool isFull)
        {

        }

    }
}
