/*
 * Dialog view model whose two commands only close the window: save reports true and close reports
 * false, and nothing is read or stored here.
 */
using GalaSoft.MvvmLight.Command;

namespace SELREREX.TradePeak.ViewModels.Settings
{
    /// <summary>
    /// 账户用户自定义数量
    /// </summary>
    public class AccountUserDefVolumeViewModel: ViewModelCore
    {
        #region Command
        /// <summary>
        /// 窗体内保存配置命令
        /// </summary>
        private RelayCommand saveSettingsCmd;
        public RelayCommand SaveSettingsCmd => saveSettingsCmd ?? (saveSettingsCmd = new RelayCommand(SaveSettingsCmdExecute));

        /// <summary>
        /// 关闭窗体命令
        /// </summary>
        private RelayCommand closeCmd;
        public RelayCommand CloseCmd => closeCmd ?? (closeCmd = new RelayCommand(CloseCmdExecute));

        #endregion

        /// <summary>
        /// Nothing is stored before closing; the true result is all the caller receives.
        /// </summary>
        private void SaveSettingsCmdExecute()
        {
            OnClosingRequest(new DialogEventArgs(true));
        }

        private void CloseCmdExecute()
        {
            OnClosingRequest(new DialogEventArgs(false));
        }
    }
}
