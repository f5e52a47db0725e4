/*
 * Hosts a user control whose view model is built with this control as its view, so it can ask the
 * control to close or to pick files. A close request from the view model becomes the hosting
 * window's DialogResult. In WPF, setting DialogResult also closes a window opened with ShowDialog.
 * ShowWindows handles only SelectFile: it opens a CSV open or save dialog and appends a confirmed
 * path to the caller's list.
 */
using SELREREX.TradePeak.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Settings;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// AccountUserDefMultiple.xaml 的交互逻辑
    /// </summary>
    public partial class AccountUserDefMultiple : BaseUserControl, IWindowView
    {
        public AccountUserDefMultipleViewModel ViewModel
        {
            // Returns null if the DataContext has been replaced by anything other than this view
            // model.
            get { return this.DataContext as AccountUserDefMultipleViewModel; }
        }

        public AccountUserDefMultiple()
        {
            InitializeComponent();
            // The view model must exist before the next line subscribes through the ViewModel
            // property.
            this.DataContext = new AccountUserDefMultipleViewModel(this);
            this.ViewModel.ClosingRequest += new EventHandler<DialogEventArgs>(ViewModel_ClosingRequest);
        }

        private void ViewModel_ClosingRequest(object sender, DialogEventArgs e)
        {
            // GetWindow returns null when the control is not inside a window, and then the request
            // is ignored.
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.DialogResult = e.DialogResult;
            }
        }

        public string ShowFileDialog(string data)
        {
            // Returns an empty string when the dialog is cancelled.
            string path = string.Empty;
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            if (openFileDialog.ShowDialog() == true)
            {
                path = openFileDialog.FileName;
            }
            return path;
        }

        #region IWindowView Members

        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            bool? dialogResult = null;
            switch (viewName)
            {
                case ViewName.SelectFile:
                    {
                        // The caller owns this list, and the chosen path is added to it rather
                        // than returned.
                        List<string> slPath = outParameter as List<string>;
                        ExportType et = ExportType.Import;
                        // parameters[0] is turned into text and parsed by enum name or number. If
                        // parsing fails, no dialog is shown and null is returned.
                        if (System.Enum.TryParse(parameters[0].ToString(), out et))
                        {
                            Microsoft.Win32.FileDialog dialog = null;
                            switch(et)
                            {
                                case ExportType.Import:
                                    dialog = new OpenFileDialog();
                                    break;
                                case ExportType.Export:
                                    dialog = new SaveFileDialog();
                                    break;
                            }
                            dialog.Filter = "*.csv|*.csv|所有(*.*)|*.*";
                            dialog.DefaultExt = "csv";
                            dialog.FileName = "dgUserDefMultiple";

                            dialogResult = dialog.ShowDialog();
                            if (dialogResult == true)
                            {
                                slPath.Add(dialog.FileName);
                            }
                        }
                    }
                    break;
            }           
            return dialogResult;
        }

        public void HideWindows(ViewName viewName)
        {
        }

        #endregion

    }
}
