/*
 * A window with animated open and close steps. The "start" storyboard maximizes the window when it
 * completes, and the "end" storyboard calls PreviewClose when it completes. The close button only
 * begins the "end" storyboard. Any close raises Closing, which shows a ConfirmDialog; unless the
 * user confirms, it cancels the close and stops the "end" storyboard. XAML wires the handlers that
 * drag and minimize the window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SELREREX.TradePeak.Controls;
using System.Windows.Interop;
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// AnimationPopWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AnimationPopWindow : BaseWindow
    {
        /// <summary>
        /// These initial storyboards are replaced in the constructor by the "start" and "end"
        /// resources, so both keys must exist before the Completed handlers are attached.
        /// </summary>
        Storyboard stdStart = new Storyboard();
        Storyboard stdEnd = new Storyboard();

        public AnimationPopWindow()
        {
            InitializeComponent();

            stdStart = (Storyboard)this.Resources["start"];
            stdEnd = (Storyboard)this.Resources["end"];

            //在放大动作结束时所触发的事件
            stdStart.Completed += (a, b) =>
            {
                // The window is maximized only after the grow animation finishes, so the animation
                // plays at the window's normal size.
                this.WindowState = WindowState.Maximized;           //设置最大化
            };
            //在缩小动作结束时所触发的事件
            stdEnd.Completed += (c, d) =>
            {
                this.PreviewClose();
            };

            this.Loaded += new RoutedEventHandler(AnimationPopWindow_Loaded);
            this.Closing += new CancelEventHandler(AnimationPopWindow_Closing);
        }

        /// <summary>
        /// 关闭前先执行的操作
        /// </summary>
        protected override void PreviewClose()
        {
            // Reached from stdEnd.Completed once the shrink animation ends; it only forwards to
            // the base implementation.
            base.PreviewClose();
        }

        private void AnimationPopWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void AnimationPopWindow_Closing(object sender, CancelEventArgs e)
        {
            ConfirmDialog dialog = new ConfirmDialog()
            {
                Owner = this,
                Topmost = true,
                Message = "确定要关闭吗？"
            };

            // ShowDialog returns bool?, so closing the dialog without choosing gives false or
            // null, and both count as no. Stopping stdEnd removes its animated values, so a
            // half-shrunk window returns to its normal state.
            if (dialog.ShowDialog() != true)
            {
                e.Cancel = true;
                stdEnd.Stop();
                return;
            }
        }

        private void onLDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is held. Marking the event handled keeps
            // the press from reaching other elements.
            this.DragMove();
            e.Handled = true;
        }

        /// <summary>
        /// 最小化窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_MinClick(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_CloseClick(object sender, RoutedEventArgs e)
        {
            //关闭
            stdEnd.Begin();
        }
    }
}
