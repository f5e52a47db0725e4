using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.ViewModels.Futures;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// CoverAssistantSetting.xaml 的交互逻辑
    /// </summary>
    public partial class CoverAssistantSetting : UserControl
    {
        public CoverAssistantSettingViewModel ViewModel
        {
            get { return this.DataContext as CoverAssistantSettingViewModel; }
        }

        public CoverAssistantSetting()
        {
            InitializeComponent();
            // As in TradeModeSetting, the conditions are saved when the host window closes. The
            // handler is removed before it is added, so Loaded firing again adds no second one.
            this.Loaded += (s, e) =>
                {
                    var window = Window.GetWindow(this);
                    if (window != null)
                    {
                        window.Closing -= CoverAssistantSetting_Closing;
                        window.Closing += CoverAssistantSetting_Closing;
                    }
                };
        }

        public void SetDataContext(CoverAssistantSettingViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        private void CoverAssistantSetting_Closing(object sender, CancelEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.SaveConditions();
            }
        }
    }
}
