/*
 * Shows one contract's time-sharing price and volume charts beside a market details panel. The
 * constructor creates the view model and the details panel on the same code, then forwards later
 * code changes from the view model to the panel. Mouse movement over the price chart feeds the
 * tooltip calculation, a double click toggles the cursor modifier, and every key goes to the
 * keyboard wizard.
 */
using Abt.Controls.SciChart.Utility.Mouse;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using CppBllWrapper;
using System;
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.ViewModels.Common;
using System.Windows.Input;
using SELREREX.TradePeak.Common;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals;
using SELREREX.TradePeak.Controls;
using Abt.Controls.SciChart;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// TimeSharingChart.xaml 的交互逻辑
    /// </summary>
    public partial class TimeSharingChart : BaseUserControl
    {
        public TimeSharingChartViewModel ViewModel
        {
            get
            {
                return DataContext as TimeSharingChartViewModel;
            }
        }
        private MarketDetails marketDetails;

        public TimeSharingChart(CodeID codeID)
        {
            InitializeComponent();

            DataContext = new TimeSharingChartViewModel(codeID);
            ViewModel.CodeIDChanged += new EventHandler(ViewModel_CodeIDChanged);
            // The details panel starts on the same code and is kept in step by
            // ViewModel_CodeIDChanged.
            marketDetails = new MarketDetails(codeID);
            ccMarketDetails.Content = marketDetails;

            Init();
        }

        private void ViewModel_CodeIDChanged(object sender, EventArgs e)
        {
            marketDetails.ViewModel.ChangeCodeIDExecute(ViewModel.CurCodeID);
        }

        private void Init()
        {
            // 为了保证chart拿到焦点 但是又不要频繁keydown  在鼠标按下与松开时切换Focusable
            this.PreviewMouseDown += (sender, e) =>
            {
                Focusable = true;
                Focus();
            };
            this.PreviewMouseUp += (sender, e) =>
            {
                Focusable = false;
            };
            this.PreviewKeyDown += TimeSharingChart_PreviewKeyDown;
            // A fresh Guid gives these two charts a mouse event group of their own. SciChart then
            // shares mouse modifier events between the price and volume charts, but not with other
            // chart instances.
            Guid guid = Guid.NewGuid();
            MouseManager.SetMouseEventGroup(priceChartMG, guid.ToString());
            MouseManager.SetMouseEventGroup(volumeChartMG, guid.ToString());
        }

        /// <summary>
        /// Public so that KlineShareUc can forward keys to it. Marking the key handled stops
        /// further routing, including in the caller's event.
        /// </summary>
        public void TimeSharingChart_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ClientHelper.ShowKeyboardWizard(this, e.Key);
            e.Handled = true;
        }

        private void priceChart_MouseMove(object sender, MouseEventArgs e)
        {
            // Uses the first series' X value only when it is a DateTime; with no series info,
            // nothing is computed.
            if (cmPriceChart.SeriesData.SeriesInfo.Count > 0 && cmPriceChart.SeriesData.SeriesInfo[0].XValue is DateTime)
            {
                ViewModel.CalcTooltipData((DateTime)cmPriceChart.SeriesData.SeriesInfo[0].XValue);
            }

            e.Handled = true;
        }

        private void SciChart_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Both charts flip the same flag, so a double click on either one turns the cursor on
            // or off for both.
            ViewModel.EnableCursorModifier = !ViewModel.EnableCursorModifier;
            e.Handled = true;
        }

        private void volumeChart_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.EnableCursorModifier = !ViewModel.EnableCursorModifier;
            e.Handled = true;
        }

        private void volumeChart_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }
    }
}
