using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Common
{
    /// <summary>
    /// View helpers: a module or dialog in its own window, the keyboard wizard, menus and grid
    /// sorting.
    /// </summary>
    public class ClientHelper
    {
        /// <summary>
        /// A window sized to the content; see the overload with width and height.
        /// </summary>
        public static BaseWindow CreateBaseWindow(DependencyObject owner, UserControl content, bool showMinimizeButton = true, bool showMaximizeButton = true, bool isBottonSetLoc = false)
        {
            BaseWindow window = CreateBaseWindow(owner, content, showMinimizeButton, showMaximizeButton, isBottonSetLoc, 0, 0);
            window.SizeToContent = SizeToContent.WidthAndHeight;
            return window;
        }

        /// <summary>
        /// A window of the given size holding the content (a module or dialog), owned by the window
        /// of owner. The title and icon are the module's. With isBottonSetLoc the window opens at
        /// the mouse pointer (where the button was pressed), otherwise centred on its owner.
        /// </summary>
        public static BaseWindow CreateBaseWindow(DependencyObject owner, UserControl content, int width, int height, bool showMinimizeButton = true, bool showMaximizeButton = true, bool isBottonSetLoc = false)
        {
            return CreateBaseWindow(owner, content, showMinimizeButton, showMaximizeButton, isBottonSetLoc, width, height);
        }

        /// <summary>
        /// A window with no owner, sized to the content.
        /// </summary>
        public static BaseWindow CreateBaseWindow(UserControl content, bool showMinimizeButton, bool showMaximizeButton, bool isBottonSetLoc)
        {
            return CreateBaseWindow(null, content, showMinimizeButton, showMaximizeButton, isBottonSetLoc);
        }

        private static BaseWindow CreateBaseWindow(DependencyObject owner, UserControl content, bool showMinimizeButton, bool showMaximizeButton, bool isBottonSetLoc, int width, int height)
        {
            BaseWindow window = new BaseWindow
            {
                Content = content,
                ShowMinimizeButton = showMinimizeButton,
                ShowMaximizeButton = showMaximizeButton,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };

            BaseUserControl module = content as BaseUserControl;
            if (module != null)
            {
                window.Title = module.Title;
                if (module.Icon != null)
                    window.Icon = module.Icon;
            }
            if (width > 0 && height > 0)
            {
                window.Width = width;
                window.Height = height;
            }

            Window ownerWindow = owner as Window ?? (owner != null ? Window.GetWindow(owner) : null);
            if (ownerWindow != null && ownerWindow != window && ownerWindow.IsLoaded)
            {
                window.Owner = ownerWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            if (isBottonSetLoc)
            {
                System.Drawing.Point mouse = System.Windows.Forms.Control.MousePosition;
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = mouse.X / SysGlobals.DPI_X;
                window.Top = mouse.Y / SysGlobals.DPI_Y;
            }
            return window;
        }

        /// <summary>
        /// A letter or digit key typed on a quote module opens the keyboard wizard (contract
        /// search) with that character; returns whether it opened.
        /// </summary>
        public static bool ShowKeyboardWizard(BaseUserControl uc, Key key)
        {
            string keyValue = null;
            if (key >= Key.A && key <= Key.Z)
                keyValue = key.ToString();
            else if (key >= Key.D0 && key <= Key.D9)
                keyValue = ((int)(key - Key.D0)).ToString();
            else if (key >= Key.NumPad0 && key <= Key.NumPad9)
                keyValue = ((int)(key - Key.NumPad0)).ToString();
            if (keyValue == null || uc == null)
                return false;

            KeyboardWizard wizard = new KeyboardWizard(uc, keyValue);
            BaseWindow window = CreateBaseWindow(uc, wizard, false, false);
            window.Title = "键盘精灵";
            window.ShowInTaskbar = false;
            window.PressEscKeyToClose = true;

            // The wizard opens at the bottom right of the window it was called from and closes
            // when it loses the focus.
            Window ownerWindow = window.Owner;
            if (ownerWindow != null && ownerWindow.WindowState != WindowState.Maximized)
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Loaded += (sender, e) =>
                {
                    window.Left = ownerWindow.Left + ownerWindow.ActualWidth - window.ActualWidth;
                    window.Top = ownerWindow.Top + ownerWindow.ActualHeight - window.ActualHeight;
                };
            }
            window.Deactivated += (sender, e) =>
            {
                if (window.IsVisible)
                    window.Close();
            };
            window.Show();
            return true;
        }

        /// <summary>
        /// Sets the opacity of every item of the menu and of their sub-menus.
        /// </summary>
        public static void SetMenuAllSubContentOpacity(Menu menu, double opacity)
        {
            if (menu == null)
                return;
            foreach (object item in menu.Items)
            {
                SetMenuItemOpacity(menu.ItemContainerGenerator.ContainerFromItem(item) as MenuItem, opacity);
            }
        }

        private static void SetMenuItemOpacity(MenuItem menuItem, double opacity)
        {
            if (menuItem == null)
                return;
            menuItem.Opacity = opacity;
            foreach (object item in menuItem.Items)
            {
                SetMenuItemOpacity(menuItem.ItemContainerGenerator.ContainerFromItem(item) as MenuItem, opacity);
            }
        }

        /// <summary>
        /// One-key orders, while BasePlaceOrderViewModel.UseOneKeyPlaceOrder is on: 1 buys at the set
        /// price, 2 at the bid, 3 sells at the set price, 4 at the ask. Digits typed into a text box
        /// stay there. Returns whether the key placed an order.
        /// </summary>
        public static bool OneKeyPlaceOrder(BasePlaceOrderViewModel viewModel, KeyEventArgs e)
        {
            if (viewModel == null || !viewModel.UseOneKeyPlaceOrder || e.OriginalSource is TextBoxBase)
                return false;
            switch (e.Key)
            {
                case Key.D1:
                case Key.NumPad1:
                    viewModel.PlaceOrderCmd.Execute("Buy");
                    return true;
                case Key.D2:
                case Key.NumPad2:
                    viewModel.SelectPlaceOrderPriceCmd.Execute(PlaceOrderPriceType.BidOnePrice.ToString());
                    viewModel.PlaceOrderCmd.Execute("Buy");
                    return true;
                case Key.D3:
                case Key.NumPad3:
                    viewModel.PlaceOrderCmd.Execute("Sell");
                    return true;
                case Key.D4:
                case Key.NumPad4:
                    viewModel.SelectPlaceOrderPriceCmd.Execute(PlaceOrderPriceType.AskOnePrice.ToString());
                    viewModel.PlaceOrderCmd.Execute("Sell");
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The property a grid column sorts by: its SortMemberPath, else the path of its binding.
        /// </summary>
        public static string GetSortMemberPath(DataGridColumn column)
        {
            if (column == null)
                return null;
            string path = column.SortMemberPath;
            if (string.IsNullOrEmpty(path))
            {
                DataGridBoundColumn boundColumn = column as DataGridBoundColumn;
                Binding binding = boundColumn != null ? boundColumn.Binding as Binding : null;
                if (binding != null && binding.Path != null)
                    path = binding.Path.Path;
            }
            return path;
        }

        /// <summary>
        /// Index of the sort on this property, or -1.
        /// </summary>
        public static int FindSortDescription(SortDescriptionCollection sortDescriptions, string propertyName)
        {
            for (int i = 0; i < sortDescriptions.Count; i++)
            {
                if (sortDescriptions[i].PropertyName == propertyName)
                    return i;
            }
            return -1;
        }
    }
}
