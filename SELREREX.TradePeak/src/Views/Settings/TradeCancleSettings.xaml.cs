/*
 * Trade-cancel settings control that serves as the view for its view model. On request it opens a
 * modal confirmation dialog or a CSV file picker, and it closes windows by view name. Confirmation
 * dialogs are kept in dicWindow by view name so HideWindows can close the one last shown. Any
 * other name closes the window that directly contains this control.
 */
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Settings;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.Controls;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// TradeCancleSettings.xaml 的交互逻辑
    /// </summary>
    public partial class TradeCancleSettings : BaseUserControl, IWindowView
    {
        public TradeCancleSettings()
        {
            InitializeComponent();
            this.DataContext = new TradeCancleSettingsViewModel(this);
        }

        /// <summary>
        /// Holds at most one window per view name, and a newer dialog replaces the older entry.
        /// </summary>
        private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

        #region IWindowView Members

        public bool? ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
        {
            bool? result = null;
            BaseWindow window = null;
            switch (viewName)
            {
                case ViewName.ConfirmDialog:
                    // The message is the text of outParameter, and the dialog is owned by the
                    // window that hosts this control.
                    window = new ConfirmDialog
                    {
                        Owner = Window.GetWindow(this),
                        ResizeMode = ResizeMode.NoResize,
                        ShowMaximizeButton = false,
                        ShowMinimizeButton = false,
                        Title = Properties.Resources.SystemPrompt,
                        Width = 400,
                        Height = 300,
                        Message = string.Format("{0}", outParameter)
                    };
                    if (dicWindow.ContainsKey(ViewName.ConfirmDialog))
                    {
                        dicWindow[ViewName.ConfirmDialog] = window;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.ConfirmDialog, window);
                    }
                    break;
                // parameters[0] is the ExportType: Import opens a file, Export picks where to save.
                // The chosen path goes back in the list passed as outParameter.
                case ViewName.SelectFile:
                    // parameters[0] must already be an ExportType value, because it is cast here
                    // rather than parsed.
                    Microsoft.Win32.FileDialog dialog = (ExportType)parameters[0] == ExportType.Import
                        ? (Microsoft.Win32.FileDialog)new Microsoft.Win32.OpenFileDialog() : new Microsoft.Win32.SaveFileDialog();
                    dialog.Filter = "*.csv|*.csv|所有(*.*)|*.*";
                    dialog.DefaultExt = "csv";
                    result = dialog.ShowDialog();
                    if (result == true)
                    {
                        ((List<string>)outParameter).Add(dialog.FileName);
                    }
                    break;
            }
            // The dialog is stored before it is shown, since ShowDialog blocks until it closes and
            // HideWindows may be called meanwhile to close it.
            if (window != null)
            {
                result = window.ShowDialog();
            }
            return result;
        }

        public void HideWindows(ViewName viewName)
        {
            // Parent is the fallback, so this control must sit directly inside a BaseWindow for
            // names not in dicWindow.
            BaseWindow window = (BaseWindow)this.Parent;
            if (dicWindow.ContainsKey(viewName)) window = dicWindow[viewName];
            window.Close();
        }

        #endregion
    }
}
