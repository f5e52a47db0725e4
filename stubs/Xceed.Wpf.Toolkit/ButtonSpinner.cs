// Stand-in for the third-party Xceed WPF Toolkit control library: a content (usually a text box)
// that can be spun up and down.
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Shows its content as a plain ContentControl. The Up and Down keys and the mouse wheel,
    /// while the focus is inside, raise Spin.
    /// </summary>
    public class ButtonSpinner : ContentControl
    {
        public event EventHandler<SpinEventArgs> Spin;

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                OnSpin(new SpinEventArgs(e.Key == Key.Up ? SpinDirection.Increase : SpinDirection.Decrease));
                e.Handled = true;
            }
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
            if (IsKeyboardFocusWithin && e.Delta != 0)
            {
                OnSpin(new SpinEventArgs(e.Delta > 0 ? SpinDirection.Increase : SpinDirection.Decrease));
                e.Handled = true;
            }
        }

        protected virtual void OnSpin(SpinEventArgs e)
        {
            if (Spin != null)
                Spin(this, e);
        }
    }
}
