/*
 * Sound settings control whose view model gets this control as its ISoundSettings view. When
 * called, ShowFileDialog lets the user pick a file and writes the path straight into the txtPath
 * box instead of returning it.
 */
using System.Windows.Controls;
using SELREREX.TradePeak.Models;
using Microsoft.Win32;
using System.Windows;
using SELREREX.TradePeak.ViewModels.Settings;
using SELREREX.TradePeak.ViewModels;
using System.Runtime.Remoting.Contexts;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// SoundSettings.xaml 的交互逻辑
    /// </summary>
    public partial class SoundSettings : UserControl, ISoundSettings
    {
        /// <summary>
        /// This constructor sets no DataContext, so only the overload below wires up the view
        /// model.
        /// </summary>
        public SoundSettings()
        {
            InitializeComponent();
        }

        public SoundSettings(SELREREX.TradePeak.Models.SoundSettings ss)
            : this()
        {
            SoundSettingsViewModel ssmodel = new SoundSettingsViewModel(this);
            // With a null model, the view model keeps the SoundSettingsModel it starts with.
            // Otherwise the given model replaces it.
            if (ss != null)
            {
                ssmodel.SoundSettingsModel = ss;
            }
            this.DataContext = ssmodel;
        }

        #region IWindowView Members

        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            return true;
        }

        public void HideWindows(ViewName viewName)
        {
        }

        #endregion

        #region ISoundSettings 成员

        public void ShowFileDialog()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == true)
            {
                txtPath.Text = dialog.FileName;
            }
        }

        #endregion

        public void ZoomWindow(bool isFull)
        { 
        }
    }
}
