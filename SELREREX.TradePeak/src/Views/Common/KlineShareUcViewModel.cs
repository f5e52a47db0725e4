/*
 * View model for the shared K-line and time-sharing host. Its ViewModel property holds the chart
 * view model currently shown, and each assignment raises change notification so that bindings
 * follow a chart switch.
 */
using System.Windows;
using System.Windows.Threading;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using CppBllWrapper;
using SELREREX.TradePeak.ViewModels;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Controls;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;


namespace SELREREX.TradePeak.Views.Common
{
    public class KlineShareUcViewModel : ParentGangedViewModel
    {
        private BaseGangedViewModel viewModel;
        public BaseGangedViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                RaisePropertyChanged("ViewModel");
            }
        }
        public KlineShareUcViewModel(IUserControl view) : base(view)
        {
        }

    }
}
