/*
 * A WPF window base that builds its own template in code: a border around a menu slot docked above
 * the content, with a busy indicator drawn over both. The template's parts are bound to the
 * window's dependency properties, so setting MenuContent or calling ShowBusy changes what the
 * template shows. Once the native handle exists, SourceInitialized hooks WindowProc into the
 * message loop and applies the minimize and maximize flags through the Win32 style bits. Key
 * handling and OnClosing carry out the Esc, Alt+F4 and hide-on-close options.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;

namespace SELREREX.TradePeak.Controls
{
    /// <summary>
    /// Base of the program's windows. Its template puts a menu slot (SetMenuContent) above the
    /// content and a busy indicator (ShowBusy/HideBusy) over it. It can hide the minimize and
    /// maximize buttons, close on Esc, ignore Alt+F4, hide instead of closing, and lets a derived
    /// window see the window messages (WindowProc).
    /// </summary>
    public class BaseWindow : Window
    {
        /// <summary>
        /// Win32 index of the window style for GetWindowLong and SetWindowLong; the two constants
        /// below are the style bits that show the maximize and minimize buttons.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;

        public static readonly DependencyProperty MenuContentProperty =
            DependencyProperty.Register("MenuContent", typeof(object), typeof(BaseWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BaseWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(BaseWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty IsShowOverLayProperty =
            DependencyProperty.Register("IsShowOverLay", typeof(Visibility), typeof(BaseWindow), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Passed to the indicator through the template; it stays at one second until ShowBusy sets
        /// another value.
        /// </summary>
        public static readonly DependencyProperty DisplayStayProperty =
            DependencyProperty.Register("DisplayStay", typeof(TimeSpan), typeof(BaseWindow), new PropertyMetadata(TimeSpan.FromSeconds(1)));

        /// <summary>
        /// Kept here as well as in the window style, because the handle may not exist yet when they
        /// are set; UpdateWindowButtons reads them again once it does.
        /// </summary>
        private bool showMaximizeButton = true;
        private bool showMinimizeButton = true;

        /// <summary>
        /// One template serves every window; a FrameworkElementFactory tree builds fresh elements
        /// for each window that applies it, so no controls are shared.
        /// </summary>
        private static readonly ControlTemplate baseTemplate = CreateTemplate();

        public BaseWindow()
        {
            Template = baseTemplate;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The native handle does not exist in the constructor; SourceInitialized is the first
            // point where the hook and the style bits can be applied.
            SourceInitialized += BaseWindow_SourceInitialized;
        }

        public object MenuContent
        {
            get { return GetValue(MenuContentProperty); }
            set { SetValue(MenuContentProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        public Visibility IsShowOverLay
        {
            get { return (Visibility)GetValue(IsShowOverLayProperty); }
            set { SetValue(IsShowOverLayProperty, value); }
        }

        public TimeSpan DisplayStay
        {
            get { return (TimeSpan)GetValue(DisplayStayProperty); }
            set { SetValue(DisplayStayProperty, value); }
        }

        public bool ShowMaximizeButton
        {
            get { return showMaximizeButton; }
            // Takes effect at once if the handle exists; otherwise UpdateWindowButtons returns
            // early and runs again from SourceInitialized.
            set { showMaximizeButton = value; UpdateWindowButtons(); }
        }

        public bool ShowMinimizeButton
        {
            get { return showMinimizeButton; }
            set { showMinimizeButton = value; UpdateWindowButtons(); }
        }

        /// <summary>
        /// Alt+F4 does not close the window.
        /// </summary>
        public bool DisableAltF4 { get; set; }

        /// <summary>
        /// Esc closes the window.
        /// </summary>
        public bool PressEscKeyToClose { get; set; }

        /// <summary>
        /// Closing only hides the window, so it can be shown again.
        /// </summary>
        public bool IsHideWindow { get; set; }

        /// <summary>
        /// Puts the menu (or any element) above the window's content.
        /// </summary>
        public void SetMenuContent(UIElement menu)
        {
            MenuContent = menu;
        }

        /// <summary>
        /// Shows the busy indicator with the text; the overlay dims the content when visible. The
        /// indicator goes away by itself after displayStay, or with HideBusy.
        /// </summary>
        public void ShowBusy(string busyText, Visibility overlay, TimeSpan displayStay)
        {
            BusyContent = busyText;
            IsShowOverLay = overlay;
            DisplayStay = displayStay;
            // Dropping to false first forces a real change even when the window is already busy,
            // so the indicator sees a fresh false-to-true switch with the new text and stay;
            // setting true over true would raise no change.
            IsBusy = false;
            IsBusy = true;
        }

        public void HideBusy()
        {
            IsBusy = false;
        }

        /// <summary>
        /// What the window's close button does; a derived window may run something first.
        /// </summary>
        protected virtual void PreviewClose()
        {
            // Esc goes through here rather than straight to Close, so a derived override runs too;
            // with IsHideWindow this Close ends in a Hide through OnClosing.
            Close();
        }

        /// <summary>
        /// Sees every message of the window; set handled to stop its default handling.
        /// </summary>
        protected virtual IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Returning zero with handled left false lets the window process every message as
            // usual.
            return IntPtr.Zero;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Alt+F4 reaches WPF as Key.System with the real key in SystemKey, so both are tested;
            // marking it handled stops the default close.
            if (DisableAltF4 && e.Key == Key.System && e.SystemKey == Key.F4)
            {
                e.Handled = true;
                return;
            }
            if (PressEscKeyToClose && e.Key == Key.Escape)
            {
                e.Handled = true;
                PreviewClose();
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (IsHideWindow)
            {
                // Cancelling keeps the window and its state alive for the next Show; because
                // base.OnClosing is skipped, Closing event handlers are not called on a hide.
                e.Cancel = true;
                Hide();
                return;
            }
            base.OnClosing(e);
        }

        private void BaseWindow_SourceInitialized(object sender, EventArgs e)
        {
            // The hook needs the native handle, which exists from SourceInitialized on; FromHwnd
            // gives null when no HwndSource owns the handle.
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            if (source != null)
            {
                source.AddHook(WindowProc);
            }
            // Applies flags that were set before the handle existed.
            UpdateWindowButtons();
        }

        private void UpdateWindowButtons()
        {
            // Before SourceInitialized the handle is zero, so the flags are only stored.
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd == IntPtr.Zero)
                return;

            int style = GetWindowLong(hwnd, GWL_STYLE);
            // Example: a style holding both bits, 0x30000, with ShowMaximizeButton false gives
            // 0x30000 & ~0x10000 = 0x20000, leaving only the minimize button.
            style = showMaximizeButton ? style | WS_MAXIMIZEBOX : style & ~WS_MAXIMIZEBOX;
            style = showMinimizeButton ? style | WS_MINIMIZEBOX : style & ~WS_MINIMIZEBOX;
            SetWindowLong(hwnd, GWL_STYLE, style);
        }

        /// <summary>
        /// Border > AdornerDecorator > Grid { DockPanel { menu (top), content }, busy indicator }.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetBinding(Border.BackgroundProperty, TemplatedParent("Background"));
            border.SetBinding(Border.BorderBrushProperty, TemplatedParent("BorderBrush"));
            border.SetBinding(Border.BorderThicknessProperty, TemplatedParent("BorderThickness"));

            FrameworkElementFactory adornerDecorator = new FrameworkElementFactory(typeof(AdornerDecorator));
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            FrameworkElementFactory dockPanel = new FrameworkElementFactory(typeof(DockPanel));

            // Docked at the top; with no MenuContent it presents nothing and takes no height.
            FrameworkElementFactory menu = new FrameworkElementFactory(typeof(ContentPresenter));
            menu.SetValue(DockPanel.DockProperty, Dock.Top);
            menu.SetBinding(ContentPresenter.ContentProperty, TemplatedParent("MenuContent"));

            // No binding is needed: a ContentPresenter in a template defaults to the templated
            // parent's Content, and as the DockPanel's last child it fills the space left under
            // the menu.
            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));

            FrameworkElementFactory busy = new FrameworkElementFactory(typeof(TbBusyIndicator));
            // Two-way, so when the indicator changes its own IsBusy the window's IsBusy follows,
            // and ShowBusy and HideBusy work from the current state.
            busy.SetBinding(TbBusyIndicator.IsBusyProperty, TemplatedParent("IsBusy", BindingMode.TwoWay));
            busy.SetBinding(TbBusyIndicator.BusyContentProperty, TemplatedParent("BusyContent"));
            busy.SetBinding(TbBusyIndicator.IsShowOverLayProperty, TemplatedParent("IsShowOverLay"));
            busy.SetBinding(TbBusyIndicator.DisplayStayProperty, TemplatedParent("DisplayStay"));

            dockPanel.AppendChild(menu);
            dockPanel.AppendChild(content);
            grid.AppendChild(dockPanel);
            // Added after the DockPanel in the same Grid cell, so it is drawn over the menu and
            // the content.
            grid.AppendChild(busy);
            // The AdornerDecorator gives the elements inside an adorner layer, which a window with
            // a custom template otherwise lacks.
            adornerDecorator.AppendChild(grid);
            border.AppendChild(adornerDecorator);

            return new ControlTemplate(typeof(BaseWindow)) { VisualTree = border };
        }

        private static Binding TemplatedParent(string path, BindingMode mode = BindingMode.OneWay)
        {
            return new Binding(path) { RelativeSource = RelativeSource.TemplatedParent, Mode = mode };
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
