using System;
using System.Windows;
using System.Windows.Threading;

namespace SELREREX.Utility.Common
{
    /// <summary>
    /// Base of a notice window that pops up at the bottom right of the work area, above the
    /// taskbar. Notify shows it for StayOpenMilliseconds (longer while the mouse is on it), then
    /// it hides itself.
    /// </summary>
    public class TaskbarNotifierView : Window
    {
        private readonly DispatcherTimer stayOpenTimer = new DispatcherTimer();

        public TaskbarNotifierView()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            StayOpenMilliseconds = 3000;
            stayOpenTimer.Tick += StayOpenTimer_Tick;
            Loaded += (sender, e) => PlaceAtTaskbar();
        }

        /// <summary>
        /// How long a notice stays up.
        /// </summary>
        public int StayOpenMilliseconds { get; set; }

        public void Notify()
        {
            stayOpenTimer.Stop();
            if (!IsVisible)
            {
                Show();
            }
            PlaceAtTaskbar();
            stayOpenTimer.Interval = TimeSpan.FromMilliseconds(StayOpenMilliseconds);
            stayOpenTimer.Start();
        }

        /// <summary>
        /// Hides the window at once.
        /// </summary>
        public void ForceHidden()
        {
            stayOpenTimer.Stop();
            Hide();
        }

        private void PlaceAtTaskbar()
        {
            Rect workArea = SystemParameters.WorkArea;
            Left = workArea.Right - ActualWidth;
            Top = workArea.Bottom - ActualHeight;
        }

        private void StayOpenTimer_Tick(object sender, EventArgs e)
        {
            if (IsMouseOver)
            {
                return;
            }
            ForceHidden();
        }
    }
}
