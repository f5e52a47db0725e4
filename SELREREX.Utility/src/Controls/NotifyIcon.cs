using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace SELREREX.Utility.Controls
{
    /// <summary>
    /// The program's icon in the notification area: a WPF element that puts up a WinForms
    /// NotifyIcon (the public field notifyIcon) with the program's icon and its window's title
    /// once it is loaded. A click on the icon raises MouseClick; a right click also opens the
    /// element's ContextMenu. The owner hides and disposes notifyIcon on exit.
    /// </summary>
    public class NotifyIcon : FrameworkElement
    {
        public static readonly RoutedEvent MouseClickEvent =
            EventManager.RegisterRoutedEvent("MouseClick", RoutingStrategy.Bubble, typeof(MouseButtonEventHandler), typeof(NotifyIcon));

        public System.Windows.Forms.NotifyIcon notifyIcon;

        public NotifyIcon()
        {
            Loaded += NotifyIcon_Loaded;
        }

        public event MouseButtonEventHandler MouseClick
        {
            add { AddHandler(MouseClickEvent, value); }
            remove { RemoveHandler(MouseClickEvent, value); }
        }

        private void NotifyIcon_Loaded(object sender, RoutedEventArgs e)
        {
            if (notifyIcon != null)
            {
                return;
            }
            Window window = Window.GetWindow(this);
            string text = window != null && !string.IsNullOrEmpty(window.Title) ? window.Title : AppDomain.CurrentDomain.FriendlyName;
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.Icon = GetAppIcon();
            // The tray tip takes at most 63 characters.
            notifyIcon.Text = text.Length > 63 ? text.Substring(0, 63) : text;
            notifyIcon.MouseClick += NotifyIcon_MouseClick;
            notifyIcon.Visible = true;
        }

        private void NotifyIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            MouseButton button;
            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Left:
                    button = MouseButton.Left;
                    break;
                case System.Windows.Forms.MouseButtons.Right:
                    button = MouseButton.Right;
                    break;
                case System.Windows.Forms.MouseButtons.Middle:
                    button = MouseButton.Middle;
                    break;
                default:
                    return;
            }
            RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, Environment.TickCount, button) { RoutedEvent = MouseClickEvent });
            if (button == MouseButton.Right && ContextMenu != null)
            {
                ContextMenu.PlacementTarget = this;
                ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
                ContextMenu.IsOpen = true;
            }
        }

        private static System.Drawing.Icon GetAppIcon()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            System.Drawing.Icon icon = entry == null ? null : System.Drawing.Icon.ExtractAssociatedIcon(entry.Location);
            return icon ?? System.Drawing.SystemIcons.Application;
        }
    }
}
