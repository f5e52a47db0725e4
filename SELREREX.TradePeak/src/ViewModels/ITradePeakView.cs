namespace SELREREX.TradePeak.ViewModels
{
    /// <summary>
    /// The main window, as its view model sees it: the menu commands run these.
    /// </summary>
    public interface ITradePeakView
    {
        void ShowTradeLoginWindow();

        void ShowChangePwdWindow();

        void ShowSettingsWindow();

        void ShowAboutUsWindow();

        void ShowTaskbarNotifierWindow();

        void ShowKeyboardWindow();

        void ShowModuleBoxWindow();

        void ShowQuoteServerListWindow();

        void ShowSetNoteCmdWindow();

        void SaveLayout();

        void RestoreDefaultLayout();

        void LockDockUI(bool isLock);

        bool? DeleteUserDataWindow(object outParameter);
    }
}
