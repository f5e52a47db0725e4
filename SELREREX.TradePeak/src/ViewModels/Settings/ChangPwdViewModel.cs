/*
 * Change-password dialog: it checks the three entered fields, calls the trade service's
 * ChangePassword with the original and new passwords, and shows the outcome in a message box. A
 * success closes the dialog, and a failure leaves it open so the user can try again.
 */
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Settings
{
    public class ChangPwdViewModel: ViewModelCore
    {
        private string orgPwd;
        private string newPwd;
        private string okNewPwd;

        #region 属性

        public string OrgPwd
        {
            get => orgPwd;
            set
            {
                orgPwd = value;
                RaisePropertyChanged(nameof(OrgPwd));
            }
        }

        public string NewPwd
        {
            get => newPwd;
            set
            {
                newPwd = value;
            }
        }

        public string OkNewPwd
        {
            get => okNewPwd;
            set
            {
                okNewPwd = value;
            }
        }


        #endregion

        #region Command

        /// <summary>
        /// 修改密码命令
        /// </summary>
        private RelayCommand chgLoginPwd;
        public RelayCommand ChgLoginPwd => chgLoginPwd ?? (chgLoginPwd = new RelayCommand(ChgLoginPwdExecute));

        private RelayCommand cancelWindowCmd;

        public RelayCommand CancelWindowCmd => cancelWindowCmd ?? (cancelWindowCmd = new RelayCommand(CancelWindowCmdExecute));


        #endregion

        /// <summary>
        /// Checks run in order (original present, new present, new equal to confirmation) and stop
        /// at the first failure with its own message; the service is called only when all pass.
        /// </summary>
        private void ChgLoginPwdExecute()
        {
            if (string.IsNullOrEmpty(OrgPwd))
            {
                ClientMessage.ShowMessage(string.Format("请输入原始密码！"));
                return;
            }
            if (string.IsNullOrEmpty(NewPwd))
            {
                ClientMessage.ShowMessage(string.Format("请确保新密码不为空！"));
                return;
            }
            // This is an ordinal string comparison, so a null confirmation next to a non-empty new
            // password is reported as a mismatch.
            if (NewPwd != OkNewPwd)
            {
                ClientMessage.ShowMessage(string.Format("新密码与确认密码输入不一致！"));
                return;
            }

            var chgPwdResult = DataManager.Instance.TradeService.ChangePassword(OrgPwd, NewPwd);
            // An errCode of 0 means success; any other code shows the service's errMsg and keeps
            // the dialog open.
            if (chgPwdResult.errCode == 0)
            {
                ClientMessage.ShowMessage(string.Format("密码修改成功: {0}", chgPwdResult.errMsg));
                OnClosingRequest(new DialogEventArgs(true));
            }
            else
            {
                ClientMessage.ShowMessage(string.Format("密码修改失败: {0}", chgPwdResult.errMsg));
            }
        }

        /// <summary>
        /// Closes with true, the same argument the success path passes.
        /// </summary>
        private void CancelWindowCmdExecute()
        {
            OnClosingRequest(new DialogEventArgs(true));
        }

    }
}
