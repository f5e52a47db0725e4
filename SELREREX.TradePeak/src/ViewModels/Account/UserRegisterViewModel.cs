/*
 * Collects a user's registration data and password confirmation for binding. The register command
 * checks that a password was entered and that it matches its confirmation, then passes the data to
 * the trade service's MTPRegistry call. On success it shows a message and asks the hosting dialog
 * to close with a true result. On failure it shows the returned error message and its code, and
 * the dialog stays open.
 */
using SELREREX.Utility.Common;
using System;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Service.Futures;
using CppBllWrapper;

namespace SELREREX.TradePeak.ViewModels.Account
{
    public class UserRegisterViewModel : ViewModelCore
    {
        private UserRegData tbUserRegData;
        private string confirmUserPassword;

        public UserRegData TBUserRegData
        {
            get
            {
                // Created on first read, so bindings and the register command never see a null
                // object.
                if (tbUserRegData == null)
                {
                    tbUserRegData = new UserRegData();
                }
                return tbUserRegData;
            }
            set
            {
                tbUserRegData = value;
                RaisePropertyChanged("TBUserRegData");

            }
        }

        public string ConfirmUserPassword
        {
            get { return confirmUserPassword; }
            set
            {
                confirmUserPassword = value;
                RaisePropertyChanged("ConfirmUserPassword");
            }
        }

        public RelayCommand UserRegisterCmd
        {
            get
            {
                // Each read builds a new command bound to the same handler. With no CanExecute
                // predicate the command can always run, so the checks happen inside the handler.
                return new RelayCommand(UserRegisterCmdExecute);
            }
        }

        private bool IsValid(UserRegData urd)
        {
            if (!ValidateMethods.ValidateEmail(urd.emailAddr))
                return false;
            if (!ValidateMethods.ValidatePhone(urd.phoneNum))
                return false;
            return true;
        }


        /// <summary>
        /// 用户注册.
        /// </summary>
        private void UserRegisterCmdExecute()
        {
            if (string.IsNullOrEmpty(TBUserRegData.password))
            {
                ClientMessage.ShowMessage(string.Format("{0}!", "请输入密码"));
                return;
            }

            // string.Equals here is an ordinal, case-sensitive comparison, so "Abc" and "abc"
            // count as different.
            if (string.IsNullOrEmpty(ConfirmUserPassword) || !ConfirmUserPassword.Equals(TBUserRegData.password))
            {
                ClientMessage.ShowMessage(string.Format("{0}", "输入的密码与确认密码不同，请重新输入。"));
                return;
            }

            CallResult result =DataManager.Instance.TradeService.MTPRegistry(TBUserRegData);

            if (result.Succcess)
            {
                ClientMessage.ShowMessage(string.Format("{0}!", SELREREX.TradePeak.Properties.Resources.UserRegisterSuccess));
                // Passing true tells whoever handles the closing request that registration
                // succeeded.
                this.OnClosingRequest(new DialogEventArgs(true));
            }
            else {
                // A failure with message "X" and code 5 is shown as "X(5)".
                ClientMessage.ShowMessage(string.Format("{0}({1})", result.errMsg, result.errCode));
            }
           
        }



      
    }
}
