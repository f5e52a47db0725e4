/*
 * Shows the settings control for one commodity. The given tick entity and K-line identifier go
 * straight into its view model, along with this control as the view. When the view model raises
 * ClosingRequest, its result becomes the hosting window's DialogResult. The IWindowView members do
 * nothing: ShowWindows returns null for every view name, and HideWindows is empty.
 */
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Settings;
using System;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// CommoditySettings.xaml 的交互逻辑
    /// </summary>
    public partial class CommoditySettings : BaseUserControl, IWindowView
    {
        public CommoditySettingsViewModel ViewModel
        {
            get { return this.DataContext as CommoditySettingsViewModel; }
        }

        public CommoditySettings(TickDeepLevelEntity tickEntity,string kLineUid)
        {
            InitializeComponent();        
            this.DataContext = new CommoditySettingsViewModel(this, tickEntity,kLineUid);
            this.ViewModel.ClosingRequest += new EventHandler<DialogEventArgs>(ViewModel_ClosingRequest);
        }

        private void ViewModel_ClosingRequest(object sender, DialogEventArgs e)
        {
            // Nothing happens if the control is not hosted in a window.
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.DialogResult = e.DialogResult;
            }
        }

        #region IWindowView Members

        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            return null;
        }

        public void HideWindows(ViewName viewName)
        {
            
        }

        #endregion
    }
}
