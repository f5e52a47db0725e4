// Stand-in for the third-party AvalonDock docking library (customised 1.x): a pane of
// dockable contents.
using System.Windows;

namespace AvalonDock
{
    public class DockablePane : Pane
    {
        public static readonly DependencyProperty ShowTabsProperty =
            DependencyProperty.Register("ShowTabs", typeof(bool), typeof(DockablePane), new PropertyMetadata(true));

        /// <summary>
        /// Whether the tabs are shown (held only).
        /// </summary>
        public bool ShowTabs
        {
            get { return (bool)GetValue(ShowTabsProperty); }
            set { SetValue(ShowTabsProperty, value); }
        }
    }
}
