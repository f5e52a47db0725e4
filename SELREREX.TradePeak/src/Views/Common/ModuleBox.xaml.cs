/*
 * Shows a module list backed by ModuleBoxViewModel and refreshes it each time the control loads.
 * On load it also reads the LockDockUI setting. When that setting is on, releasing the left button
 * on a module item closes the nearest Popup that contains this control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.ViewModels.Common;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// ModuleBox.xaml 的交互逻辑
    /// </summary>
    public partial class ModuleBox : BaseUserControl
    {
        /// <summary>
        /// Read again on every Loaded event, so a changed setting takes effect at the next load.
        /// </summary>
        private bool lockDockUI;

        public ModuleBox()
        {
            this.InitializeComponent();
            this.DataContext = new ModuleBoxViewModel();
            this.Loaded += this.ModuleBox_Loaded;
        }

        public ModuleBoxViewModel ViewModel
        {
            get { return this.DataContext as ModuleBoxViewModel; }
        }

        private void ModuleBox_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel.RefreshModuleList();
            lockDockUI = SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.LockDockUI;
        }

        private void ModulesItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Looks upward for an enclosing Popup. If none is found, or the lock is off, the popup
            // stays open.
            Popup popup = DockingHelper.GetParentByControlType<Popup>(this);
            if (popup != null && lockDockUI)
            {
                popup.IsOpen = false;
            }
        }
    }
}
