/*
 * Main menu bar. Clicking a menu button opens its context menu below it. SetupToolbar lets a
 * control that implements IToolBar fill the main toolbar, then broadcasts a ToolBarMessage through
 * the MVVM Light Messenger under the SystemToolBar message ID.
 */
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight.Messaging;

using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views
{
    /// <summary>
    /// MainWindowMenu.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindowMenu : UserControl
    {
        public MainWindowMenu()
        {
            InitializeComponent();
        }

        private void ButtonMenu_Click(object sender, RoutedEventArgs e)
        {
            //设置菜单状态
            FrameworkElement fe = sender as FrameworkElement;

            // Clicks from elements without a context menu are ignored.
            if (fe == null || fe.ContextMenu == null) return;

            fe.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            fe.ContextMenu.PlacementTarget = fe;
            fe.ContextMenu.IsOpen = true;
        }

        public void SetupToolbar(BaseUserControl uc)
        {
            if (uc is IToolBar)
            {
                (uc as IToolBar).SetToolBar(this.mainToolbar);
            }
            // Sent for every control, including ones that do not implement IToolBar. The toolbar
            // is the sender and the control is the message payload.
            Messenger.Default.Send(new ToolBarMessage(uc) { Sender = this.mainToolbar }, MessageIDs.SystemToolBar);
        }
    }
}
