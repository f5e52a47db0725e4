/*
 * Main settings window, whose view model gets this window as its view. ShowWindows returns null
 * for every view name. Any HideWindows call closes the whole window, whatever name is passed.
 */
using System.Windows;
using System.Windows.Media.Effects;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.ViewModels.Settings;
using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// Settings.xaml 的交互逻辑
    /// </summary>
    public partial class Settings : BaseWindow, IWindowView
    {
        public Settings()
        {
            InitializeComponent();
            // Passing this window gives the view model access to its IWindowView members.
            this.DataContext = new SettingsViewModel(this);
        }

        #region IWindowView Members

        public bool? ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
        {
            return null;
        }

        public void HideWindows(ViewName viewName)
        {
            this.Close();
        }

        #endregion

        public void ZoomWindow(bool isFull)
        {
        }
    }
}
