/*
 * Keeps an attached string property and a PasswordBox's Password in step in both directions. A
 * value set or bound on the attached property is written into the box, and a class handler for
 * every PasswordBox copies typed text back, but only for boxes where the attached property has a
 * local value. The private IsUpdating flag marks that copy-back, so the change callback does not
 * write the same text into the box again.
 */
using System.Windows;
using System.Windows.Controls;

namespace SELREREX.TradePeak.Controls
{
    /// <summary>
    /// PasswordBox.Password is no dependency property, so it cannot be bound. The attached
    /// Password property can: it is copied into the box when the source changes, and back from
    /// the box as the user types (for boxes that use it).
    /// </summary>
    public static class PasswordBoxHelper
    {
        static PasswordBoxHelper()
        {
            // Registered once for the PasswordBox class, so each box is covered without wiring it
            // up one by one.
            EventManager.RegisterClassHandler(typeof(PasswordBox), PasswordBox.PasswordChangedEvent, new RoutedEventHandler(PasswordBox_PasswordChanged));
        }

        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordBoxHelper),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        private static readonly DependencyProperty IsUpdatingProperty =
            DependencyProperty.RegisterAttached("IsUpdating", typeof(bool), typeof(PasswordBoxHelper));

        public static string GetPassword(DependencyObject d)
        {
            return (string)d.GetValue(PasswordProperty);
        }

        public static void SetPassword(DependencyObject d, string value)
        {
            d.SetValue(PasswordProperty, value);
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox passwordBox = d as PasswordBox;
            if (passwordBox == null)
                return;

            if (!(bool)passwordBox.GetValue(IsUpdatingProperty))
            {
                // A null source value leaves the box empty.
                passwordBox.Password = (string)e.NewValue ?? string.Empty;
            }
        }

        private static void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordBox = (PasswordBox)sender;
            // A binding counts as a local value, so bound boxes pass this check and unbound ones
            // are left alone.
            if (passwordBox.ReadLocalValue(PasswordProperty) == DependencyProperty.UnsetValue)
                return;
            passwordBox.SetValue(IsUpdatingProperty, true);
            // SetCurrentValue keeps the binding in place and pushes the text to the source through
            // it, where SetValue would replace the binding.
            passwordBox.SetCurrentValue(PasswordProperty, passwordBox.Password);
            passwordBox.SetValue(IsUpdatingProperty, false);
        }
    }
}
