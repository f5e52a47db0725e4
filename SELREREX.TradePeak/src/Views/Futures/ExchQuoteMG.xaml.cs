/*
 * Fills six fixed content areas with exchange quote grids, one each for CFFEX, SHFE, DCE, CZCE,
 * SGE and INE, and registers each grid's view model with the parent ganged view model.
 */
using System.Windows.Controls;
using CppBllWrapper;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;


namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// ExchQuoteMG.xaml 的交互逻辑
    /// </summary>
    public partial class ExchQuoteMG : Common.BaseUserControl
    {
        BaseUserControl UcTimeSharingChart;
        BaseUserControl UcKLineChart;

        public ParentGangedViewModel ViewModel
        {
            get { return this.DataContext as ParentGangedViewModel; }
        }

        public ExchQuoteMG()
        {
            this.InitializeComponent();
            this.DataContext = new ParentGangedViewModel(this);
            this.ModuleItemInfo = ModuleItemConstant.GroupExchQuote.Clone() as ModuleItem;

            InitContentControl();
        }

        private void InitContentControl()
        {
            // An empty third argument here, unlike the custom group ID used for custom quotes.
            AddSubUserControl(ccQuoteZJS, new FuturesQuotes(ExchangePlace.CFFEX, null, string.Empty));
            AddSubUserControl(ccQuoteSQS, new FuturesQuotes(ExchangePlace.SHFE, null, string.Empty));
            AddSubUserControl(ccQuoteDSS, new FuturesQuotes(ExchangePlace.DCE, null, string.Empty));
            AddSubUserControl(ccQuoteZSS, new FuturesQuotes(ExchangePlace.CZCE, null, string.Empty));
            AddSubUserControl(ccQuoteSJS, new FuturesQuotes(ExchangePlace.SGE, null, string.Empty));
            AddSubUserControl(ccQuoteShenJS, new FuturesQuotes(ExchangePlace.INE, null, string.Empty));
        }

        /// <summary>
        /// Puts the control into its area and joins the parent's ganged list only when its
        /// DataContext is a BaseGangedViewModel.
        /// </summary>
        private void AddSubUserControl(ContentControl cc, BaseUserControl uc)
        {
            cc.Content = uc;
            if (uc.DataContext is BaseGangedViewModel)
            {
                this.ViewModel.SubGangedViewModelList.Add(uc.DataContext as BaseGangedViewModel);
            }
        }
    }
}
