/*
 * Shows the quote servers and lets the user switch between them. Double-clicking a row runs the
 * view model's SwitchServerCmd. When the view model raises ClosingRequest, the hosting window's
 * DialogResult is set, which closes it. ShowWindows lets the view model open a yes/no confirmation
 * dialog and read its answer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELREREX.TradePeak.ViewModels.Common;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Properties;
using System.Windows.Threading;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// QuoteServerList.xaml 的交互逻辑
    /// </summary>
    public partial class QuoteServerList : BaseUserControl, IWindowView
    {
        public QuoteServerListViewModel ViewModel { get { return DataContext as QuoteServerListViewModel; } }

        public QuoteServerList()
        {
            InitializeComponent();
            QuoteServerListViewModel viewModel = new QuoteServerListViewModel(this);
            DataContext = viewModel;
            // The subscription is made right after the view model is created, so every close
            // request it raises reaches the host window.
            viewModel.ClosingRequest += new EventHandler<DialogEventArgs>(viewModel_ClosingRequest);
            dgServerList.MouseDoubleClick += new MouseButtonEventHandler(DataGridServerList_MouseDoubleClick);
        }

        /// <summary>
        ///  切換行情服務器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridServerList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGrid item = sender as DataGrid;
            if (item == null) { return ; }

            if (!(sender as DataGrid).CheckIsClickDataGridRow(e)) { return ; }
            // The command gets a null parameter, so the view model must read the current selection
            // itself.
            ViewModel.SwitchServerCmd.Execute(null);
        }
        /// <summary>
        /// 关闭ViewModel请求处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void viewModel_ClosingRequest(object sender, DialogEventArgs e)
        {
            // Window.GetWindow returns null when the control is not hosted in a window; then the
            // request is ignored.
            Window window = Window.GetWindow(this);
            if (null != window)
            {
                // In WPF, setting DialogResult closes a window opened with ShowDialog, and throws
                // if the window was not opened that way.
                window.DialogResult = e.DialogResult;
            }
        }

        #region IWindowView Member

        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            bool? result=null;
            BaseWindow window=null;

            switch (viewName)
            {
                case ViewName.ConfirmDialog :
                    // outParameter becomes the message text through string.Format, so a null gives
                    // an empty message.
                    window = new ConfirmDialog
                    {
                        Owner = Window.GetWindow(this),
                        ResizeMode = System.Windows.ResizeMode.NoResize,
                        ShowMaximizeButton = false,
                        ShowMinimizeButton = false,
                        Title = Properties.Resources.SystemPrompt,
                        Message = string.Format("{0}",outParameter),
                    };
                    break;
                default:
                    break;
            }
            // Returns the dialog's result, or null for a view name with no case.
            if (null!=window)
                result= window.ShowDialog();
            return result;
        }

        public void HideWindows(ViewName viewName)
        {
        }

        #endregion
    }
}
