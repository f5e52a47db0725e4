/*
 * Shows the position-adjustment view with a new AdjustPositionViewModel as its data context.
 * ViewModel returns that object cast back, or null if the data context is replaced with another
 * type.
 */
namespace SELREREX.TradePeak.Views.Futures
{
    using System.Collections.Generic;
    using SELREREX.TradePeak.Controls;
    using SELREREX.TradePeak.ViewModels;
    using SELREREX.TradePeak.ViewModels.Futures;

    /// <summary>
    /// AdjustPosition.xaml 的交互逻辑
    /// </summary>
    public partial class AdjustPosition : SELREREX.TradePeak.Views.Common.BaseUserControl
    {
        public AdjustPositionViewModel ViewModel
        {
            get { return this.DataContext as AdjustPositionViewModel; }
        }

        Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

        public AdjustPosition()
        {
            this.InitializeComponent();
            this.DataContext = new AdjustPositionViewModel();
        }
    }
}
