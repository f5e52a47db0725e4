// Stand-in for the third-party AvalonDock docking library (customised 1.x): the base of the
// panes, shown as a plain tab control with one tab per content.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AvalonDock
{
    public abstract class Pane : TabControl
    {
        public static readonly DependencyProperty ShowHeaderProperty =
            DependencyProperty.Register("ShowHeader", typeof(bool), typeof(Pane), new PropertyMetadata(true));

        /// <summary>
        /// Whether the pane header is shown (held only).
        /// </summary>
        public bool ShowHeader
        {
            get { return (bool)GetValue(ShowHeaderProperty); }
            set { SetValue(ShowHeaderProperty, value); }
        }

        /// <summary>
        /// The tab of each content shows its Title.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            TabItem tab = element as TabItem;
            ManagedContent content = item as ManagedContent;
            if (tab != null && content != null)
                tab.Header = CreateHeader(content);
        }

        protected virtual object CreateHeader(ManagedContent content)
        {
            TextBlock title = new TextBlock();
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = content });
            DockableContent dockable = content as DockableContent;
            if (dockable == null)
                return title;

            // A dockable content's CustomContent (its group panel, zoom button...) stands beside the title.
            StackPanel header = new StackPanel() { Orientation = Orientation.Horizontal };
            header.Children.Add(title);
            ContentPresenter custom = new ContentPresenter() { Margin = new Thickness(4, 0, 0, 0) };
            custom.SetBinding(ContentPresenter.ContentProperty, new Binding("CustomContent") { Source = dockable });
            header.Children.Add(custom);
            return header;
        }

        /// <summary>
        /// Selecting a tab makes its content the manager's active content.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            ManagedContent content = SelectedItem as ManagedContent;
            if (content == null)
                return;
            DockingManager manager = DockingManager.FindManager(this);
            if (manager != null)
                manager.ActiveContent = content;
        }
    }
}
