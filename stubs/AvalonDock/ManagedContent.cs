// Stand-in for the third-party AvalonDock docking library (customised 1.x): the base of every
// content a DockingManager holds (DockableContent and DocumentContent).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AvalonDock
{
    /// <summary>
    /// A titled content that lives as an item of a Pane. Its manager is the nearest DockingManager
    /// above that pane (or the owner of its floating window); while it is in no pane, the manager
    /// it was last shown in is kept.
    /// </summary>
    public abstract class ManagedContent : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ManagedContent), new PropertyMetadata(null));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(ManagedContent), new PropertyMetadata(null));

        public static readonly DependencyProperty AllowDragProperty =
            DependencyProperty.Register("AllowDrag", typeof(bool), typeof(ManagedContent), new PropertyMetadata(true));

        public static readonly DependencyProperty IsShowNewDocProperty =
            DependencyProperty.Register("IsShowNewDoc", typeof(Visibility), typeof(ManagedContent), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// The manager this content was last shown in, used while it sits in no pane.
        /// </summary>
        internal DockingManager LastManager;

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Held only: the stand-in has no dragging.
        /// </summary>
        public bool AllowDrag
        {
            get { return (bool)GetValue(AllowDragProperty); }
            set { SetValue(AllowDragProperty, value); }
        }

        /// <summary>
        /// Whether the new-document button goes with this content's tab.
        /// </summary>
        public Visibility IsShowNewDoc
        {
            get { return (Visibility)GetValue(IsShowNewDocProperty); }
            set { SetValue(IsShowNewDocProperty, value); }
        }

        /// <summary>
        /// The pane that holds this content, or null when it is in none.
        /// </summary>
        public Pane ContainerPane
        {
            get { return Parent as Pane; }
        }

        public DockingManager Manager
        {
            get
            {
                DockingManager manager = DockingManager.FindManager(Parent);
                return manager ?? LastManager;
            }
        }

        /// <summary>
        /// Selects this content in its pane and makes it the manager's active content.
        /// </summary>
        public void Activate()
        {
            Pane pane = ContainerPane;
            if (pane != null)
            {
                pane.SelectedItem = this;
                FloatingWindow window = pane.Parent as FloatingWindow;
                if (window != null)
                    window.Activate();
            }

            DockingManager manager = Manager;
            if (manager != null)
                manager.ActiveContent = this;
        }

        /// <summary>
        /// Takes this content out of its pane.
        /// </summary>
        public virtual void Hide()
        {
            Detach();
        }

        /// <summary>
        /// Removes this content from its pane. A floating window left empty is closed, and the
        /// manager's active content is cleared when it was this one and no other tab took over.
        /// </summary>
        internal void Detach()
        {
            Pane pane = ContainerPane;
            DockingManager manager = Manager;
            if (manager != null)
                LastManager = manager;

            if (pane != null)
            {
                pane.Items.Remove(this);
                FloatingWindow window = pane.Parent as FloatingWindow;
                if (window != null && pane.Items.Count == 0)
                    window.Close();
            }

            if (manager != null && manager.ActiveContent == this)
                manager.ActiveContent = null;
        }

        /// <summary>
        /// Focus moving into the content makes it the active content, as a click on it does.
        /// </summary>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if ((bool)e.NewValue && ContainerPane != null)
            {
                DockingManager manager = Manager;
                if (manager != null)
                    manager.ActiveContent = this;
            }
        }
    }
}
