/*
 * Backs the feedback dialog, collecting the advice text, a QQ number and a phone number. Sending
 * requires the current user's name and non-empty advice, then passes the four values to
 * TradeService.MTPSetSoftNote. On success the dialog closes; on failure it shows the error message
 * and code and stays open. Closing simply closes with a false result.
 */
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using SELREREX.TradePeak.Entity;
using CppBllWrapper;

namespace SELREREX.TradePeak.ViewModels.Common
{
    /// <summary>
    /// 意见提交
    /// </summary>
    public class SendNoteViewModel : ViewModelCore
    {
        #region 变量
        /// <summary>
        /// Starting with empty strings means unedited fields are sent as "" rather than null.
        /// </summary>
        private string adviseNotes = "";
        private  string qqNum = "";
        private string phoneNum = "";
        #endregion

        #region 属性

        public String AdviseNotes
        {
            get { return adviseNotes; }
            set { adviseNotes = value; RaisePropertyChanged("AdviseNotes"); }

        }

        public String QQNum
        {
            get { return qqNum; }
            set { qqNum = value; RaisePropertyChanged("QQNum"); }
        }

        public String PhoneNum
        {
            get { return phoneNum; }
            set { phoneNum = value; RaisePropertyChanged("PhoneNum"); }
        }
        #endregion

        #region Cmd命令


        private RelayCommand closeCmd;
        public RelayCommand CloseCmd
        {

            get
            {
                return closeCmd ?? (closeCmd = new RelayCommand(this.CloseCmdExecute));
            }
        }

        private RelayCommand sendNoteCmd;
        public RelayCommand SendNoteCmd
        {

            get
            {
                return sendNoteCmd ?? (sendNoteCmd = new RelayCommand(this.SendNoteCmdExecute));
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view"></param>
        public SendNoteViewModel(IWindowView view)
        {
            
        }

        /// <summary>
        /// Adds nothing of its own beyond calling the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

        }
        #region Cmd命令
        #region 关闭
        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseCmdExecute()
        {
            OnClosingRequest(new DialogEventArgs(false));

        }
        #endregion
     
        #region 发送
        /// <summary>
        /// 发送
        /// </summary>
        private void SendNoteCmdExecute()
        {
            // The user name comes from the signed-in user in SysGlobals, not from this dialog, so
            // the first check fails only when that user has no name.
            UserEntity user = SysGlobals.CurrentUser;
            if (string.IsNullOrEmpty(user.UserName))
            {
                ClientMessage.ShowMessage(string.Format("{0}!", "请输入用户名")); 
                return;
            }
            if (string.IsNullOrEmpty(AdviseNotes))
            {
                ClientMessage.ShowMessage(string.Format("{0}!", "建议不能为空，请输入建议（意见），谢谢合作！"));
                return;
            }
            CallResult call = DataManager.Instance.TradeService.MTPSetSoftNote(user.UserName, AdviseNotes, qqNum, phoneNum);
            if (call.Succcess)
            {
                // A successful send also closes with false, so the dialog result does not separate
                // sending from closing.
                OnClosingRequest(new DialogEventArgs(false));
            }
            else
            {

                // Shown as "message(code)", for example "timeout(-1)", and the dialog stays open
                // so the user can retry.
                ClientMessage.ShowMessage(string.Format("{0}({1})", call.errMsg, call.errCode));
            }
        }
        #endregion
        #endregion
    }
}
