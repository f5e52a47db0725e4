/*
 * Drives a dialog that changes a trade user's password. The view writes the old, new and
 * confirmation strings into plain properties, and ChangePwdCmd checks that the two new strings
 * match before calling TradeCenterClr.ChangePassword with the user's account index. When the error
 * code is zero the dialog is asked to close; otherwise the returned message is shown and the
 * dialog stays open.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service.Futures;
using System.Windows;
using SELREREX.Utility.Common;
using CppBllWrapper;

namespace SELREREX.TradePeak.ViewModels.Account
{
    /// <summary>
    /// 更改交易密码
    /// </summary>
    public class ChangeTradePwdViewModel : ViewModelCore
    {
        TradeUserEntity tradeUser;
        public TradeUserEntity TradeUser     //交易账户
        {
            get { return tradeUser; }
        }

        #region
        /// <summary>
        /// The fields start as empty strings, and the setters raise no change notification, so the
        /// view must push values in rather than expect them to be shown back.
        /// </summary>
        private string oldPassword = string.Empty;
        /// <summary>
        /// 旧密码
        /// </summary>
        public string OldPassword
        {
            get { return oldPassword; }
            set
            {
                oldPassword = value;
            }
        }

        private string newPassword = string.Empty;
        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword
        {
            get { return newPassword; }
            set
            {
                newPassword = value;
            }
        }

        private string okNewPassword = string.Empty;
        /// <summary>
        /// 确认密码
        /// </summary>
        public string OkNewPassword
        {
            get { return okNewPassword; }
            set
            {
                okNewPassword = value;
            }
        }


        #endregion




        #region 命令

        RelayCommand changePwdCmd;
        public RelayCommand ChangePwdCmd
        {
            get
            {
                if (changePwdCmd == null)
                {
                    changePwdCmd = new RelayCommand(ChangeTradeUserPwdCmdExecute);
                }
                return changePwdCmd;
            }
        }
        RelayCommand cancelWindowCmd;
        public RelayCommand CancelWindowCmd
        {
            get
            {
                if (cancelWindowCmd == null)
                {
                    cancelWindowCmd = new RelayCommand(() =>
                       {
                           // This closes the dialog with the same true argument that a successful
                           // change uses.
                           OnClosingRequest(new DialogEventArgs(true));
                       });
                }
                return cancelWindowCmd;
            }
        }
        #endregion

        public ChangeTradePwdViewModel(TradeUserEntity tradeAcc)
        {
            tradeUser = tradeAcc;
        }

        /// <summary>
        /// 修改交易密码
        /// </summary>
        private void ChangeTradeUserPwdCmdExecute()
        {
            // The comparison is ordinal and case-sensitive, so two empty strings count as matching
            // and the request is still sent.
            if (!this.NewPassword.Equals(OkNewPassword))
            {
                ClientMessage.ShowMessage("新密码和确认密码必须一致!");
                return;
            }
            CallResult result = DataManager.Instance.TradeCenterClr.ChangePassword(TradeUser.TradeUser.accountIndex, OldPassword, NewPassword);
            // Zero means success; any other code keeps the dialog open and shows errMsg.
            if (result.errCode == 0)
            {
                OnClosingRequest(new DialogEventArgs(true));
            }
            else
            {
                ClientMessage.ShowMessage(string.Format("密码修改失败: {0}", result.errMsg));
            }
        }

    }
}
