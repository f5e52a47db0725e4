/*
 * Registration window that binds a new UserRegisterViewModel, closes itself with a true dialog
 * result when the view model raises ClosingRequest with true, and focuses the user-name box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.ViewModels.Account;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.ViewModels;

namespace SELREREX.TradePeak.Views.Account
{
    /// <summary>
    /// UserRegister.xaml 的交互逻辑
    /// </summary>
    public partial class UserRegister : BaseWindow
    {
        public UserRegisterViewModel ViewModel
        {
            get
            {
                return this.DataContext as UserRegisterViewModel;
            }
        }

        public UserRegister()
        {
            InitializeComponent();
            this.DataContext = new UserRegisterViewModel();
            ViewModel.ClosingRequest += new EventHandler<DialogEventArgs>(UserRegister_ClosingRequest);
            // Focus is set on Loaded because the box cannot take focus before the window is shown.
            this.Loaded += (sender, arg) => {UserName.Focus();};
        }

        void UserRegister_ClosingRequest(object sender, DialogEventArgs e)
        {
            if (e.DialogResult == true)
            {
                this.DialogResult = true;
            }
        }
    }
}
