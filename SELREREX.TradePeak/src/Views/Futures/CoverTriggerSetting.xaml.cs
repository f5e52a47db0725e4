using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.ViewModels.Futures;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// CoverTriggerSetting.xaml 的交互逻辑
    /// </summary>
    public partial class CoverTriggerSetting : UserControl
    {
        public CoverTriggerSettingViewModel ViewModel
        {
            get { return this.DataContext as CoverTriggerSettingViewModel; }
        }

        public CoverTriggerSetting()
        {
            InitializeComponent();
            // As in TradeModeSetting, the conditions are saved when the host window closes. The
            // handler is removed before it is added, so Loaded firing again adds no second one.
            this.Loaded += (s, e) =>
                {
                    var window = Window.GetWindow(this);
                    if (window != null)
                    {
                        window.Closing -= CoverTriggerSetting_Closing;
                        window.Closing += CoverTriggerSetting_Closing;
                    }
                };
        }

        public void SetDataContext(CoverTriggerSettingViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        private void CoverTriggerSetting_Closing(object sender, CancelEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.SaveTriggerConditions();
            }
        }
    }
}
