/*
 * Shows toolbar buttons that fit whichever chart control announces itself through a ToolBarMessage
 * on the MVVM Light SystemToolBar channel. Only messages whose Sender is this toolbar instance are
 * handled. On such a message the panels are reset and the sending control is remembered. If that
 * control implements IToolBar, the toolbar adopts its DataContext, shows the time-period radio
 * buttons with the current TimeType checked, and shows a button for switching between the K-line
 * and time-sharing charts. Period clicks run ChangeTimeTypeCmd, and switch clicks call
 * SwitchKLineOrTimeSharingChart on the remembered KlineShareUc.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Common;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// MainToolbar.xaml 的交互逻辑
    /// </summary>
    public partial class MainToolbar : BaseUserControl
    {
        private BaseUserControl senderUc;
        /// <summary>
        /// True while the mouse is over the period button panel. ResetAllToolBarPanel then keeps
        /// the panel visible.
        /// </summary>
        private bool isKLine;

        public MainToolbar()
        {
            this.InitializeComponent();
            this.InitToolBarControls();
            Messenger.Default.Register<ToolBarMessage>(this, MessageIDs.SystemToolBar, this.ReceiveSystemToolBarMessage);
        }

        public ViewModelCore ViewModel
        {
            get { return this.DataContext as ViewModelCore; }
        }

        private void ReceiveSystemToolBarMessage(ToolBarMessage toolBarMessage)
        {
            // Messages addressed to other toolbars are ignored.
            if (!ReferenceEquals(this, toolBarMessage.Sender))
            {
                return;
            }

            this.ResetAllToolBarPanel();
            this.senderUc = toolBarMessage.UserControl;
            this.SetupToolbar(toolBarMessage.UserControl);
        }

        private void InitToolBarControls()
        {
            var lists = this.GetTickRadioButtons();
            foreach (var btn in lists)
            {
                // Detaching before attaching keeps repeated initialization from attaching the
                // handler twice.
                btn.Click -= this.ButtonTimeType_Click;
                btn.Click += this.ButtonTimeType_Click;
            }

            this.btnTimeChart.Click -= this.BtnSwithChart_Click;
            this.btnTimeChart.Click += this.BtnSwithChart_Click;
            this.btnKLineChart.Click -= this.BtnSwithChart_Click;
            this.btnKLineChart.Click += this.BtnSwithChart_Click;
        }

        private void SetupToolbar(BaseUserControl userControl)
        {
            if (!(userControl is IToolBar))
            {
                return;
            }

            // Adopting the sender's DataContext is what lets ViewModel and GetKLineChartViewModel
            // see the sender's view model.
            this.DataContext = userControl.DataContext;
            var klinevm = this.GetKLineChartViewModel();
            if (klinevm != null)
            {
                this.panelKLineBtns.Visibility = Visibility.Visible;
                this.SetToolBarButtonStatus(this.panelKLineBtns, klinevm.TimeType);
            }

            // Shows the button for the other chart: the time-sharing button when the inner view
            // model is the K-line one, and otherwise the K-line button.
            if (this.ViewModel is KlineShareUcViewModel)
            {
                var shareViewModel = (this.ViewModel as KlineShareUcViewModel).ViewModel;
                if (shareViewModel is KLineChartViewModel)
                {
                    this.btnTimeChart.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnKLineChart.Visibility = Visibility.Visible;
                }
            }
        }

        private void ResetAllToolBarPanel()
        {
            this.panelKLineBtns.Visibility = Visibility.Collapsed;
            // The panel is collapsed first, then shown again only if the mouse is over it.
            if (this.isKLine)
            {
                this.panelKLineBtns.Visibility = Visibility.Visible;
            }
            else
            {
                this.panelKLineBtns.Visibility = Visibility.Collapsed;
            }

            this.btnTimeChart.Visibility = Visibility.Collapsed;
            this.btnKLineChart.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Unwraps the inner view model of a KlineShareUcViewModel. It returns null when no
        /// KLineChartViewModel is found either way.
        /// </summary>
        private KLineChartViewModel GetKLineChartViewModel()
        {
            KLineChartViewModel klinevm = null;
            if (this.ViewModel is KlineShareUcViewModel)
            {
                klinevm = (this.ViewModel as KlineShareUcViewModel).ViewModel as KLineChartViewModel;
            }
            else if (this.ViewModel is KLineChartViewModel)
            {
                klinevm = this.ViewModel as KLineChartViewModel;
            }

            return klinevm;
        }

        private void SetToolBarButtonStatus(DependencyObject parent, CppBllWrapper.TimeType tType)
        {
            var lists = this.GetTickRadioButtons();
            foreach (var btn in lists)
            {
                // Only the first button whose Tag matches is checked. Each button's Tag must hold
                // a TimeType, because the cast fails otherwise.
                if ((CppBllWrapper.TimeType)btn.Tag == tType)
                {
                    btn.IsChecked = true;
                    break;
                }
            }
        }

        private void ButtonTimeType_Click(object sender, RoutedEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            KLineChartViewModel klinevm = this.GetKLineChartViewModel();
            if (btn == null || klinevm == null)
            {
                return;
            }

            CppBllWrapper.TimeType tType = (CppBllWrapper.TimeType)btn.Tag;
            klinevm.ChangeTimeTypeCmd.Execute(tType);
        }

        private void BtnSwithChart_Click(object sender, RoutedEventArgs e)
        {
            // The call is made only when the remembered sender is a KlineShareUc.
            if (this.senderUc is KlineShareUc)
            {
                (this.senderUc as KlineShareUc).SwitchKLineOrTimeSharingChart();
            }
        }

        private void PanelKLineBtns_MouseEnter(object sender, MouseEventArgs e)
        {
            this.isKLine = true;
        }

        private void PanelKLineBtns_MouseLeave(object sender, MouseEventArgs e)
        {
            this.isKLine = false;
        }

        private System.Collections.Generic.List<RadioButton> GetTickRadioButtons()
        {
            var lists = new System.Collections.Generic.List<RadioButton>();
            // Collects radio buttons under the period panel whose GroupName matches "BtnTimeType"
            // case-insensitively.
            var buttons = ControlHelper.FindVisualChildren<RadioButton>(this.panelKLineBtns);
            foreach (var btn in buttons)
            {
                if (btn.GroupName.ToLower() == "BtnTimeType".ToLower())
                {
                    lists.Add(btn);
                }
            }

            return lists;
        }
    }
}
