/*
 * Binds the password-change control to a new view model and moves keyboard focus to the orgPwd box
 * once the control has loaded. A close request sets the hosting window's DialogResult only when
 * its result is true. False or null results leave the window open.
 */
using System;
using SELREREX.TradePeak.ViewModels.Settings;
using SELREREX.TradePeak.ViewModels;
using System.Windows;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// ChangPwd.xaml 的交互逻辑
    /// </summary>
    public partial class ChangPwd : BaseUserControl
    {
        private ChangPwdViewModel viewModel;

        public ChangPwdViewModel ViewModel
        {
            get { return viewModel; }
        }

        public ChangPwd()
        {
            InitializeComponent(); 
            this.viewModel = new ChangPwdViewModel();
            this.DataContext = this.viewModel;      
            // 获取焦点
            this.Loaded += (_, _1) => System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                orgPwd.Focus();
            }));
            this.ViewModel.ClosingRequest += new EventHandler<DialogEventArgs>(viewModel_ClosingRequest);
        }

        private void viewModel_ClosingRequest(object sender, DialogEventArgs e)
        {
            if (e.DialogResult == true)
            {
                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.DialogResult = true;
                }   
            }
        }
    }
}
