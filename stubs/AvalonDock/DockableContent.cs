// Stand-in for the third-party AvalonDock docking library (customised 1.x): a content that can
// be docked, floated, shown as a document or hidden.
using System;
using System.Windows;

namespace AvalonDock
{
    public class DockableContent : ManagedContent
    {
        public static readonly DependencyProperty CustomContentProperty =
            DependencyProperty.Register("CustomContent", typeof(object), typeof(DockableContent), new PropertyMetadata(null));

        private Size floatingWindowSize = new Size(300, 300);

        /// <summary>
        /// Extra content that the pane shows in its header, beside the title.
        /// </summary>
        public object CustomContent
        {
            get { return GetValue(CustomContentProperty); }
            set { SetValue(CustomContentProperty, value); }
        }

        /// <summary>
        /// The size of the window ShowAsFloatingWindow opens.
        /// </summary>
        public Size FloatingWindowSize
        {
            get { return floatingWindowSize; }
            set { floatingWindowSize = value; }
        }

        /// <summary>
        /// Worked out from where the content is now.
        /// </summary>
        public DockableContentState State
        {
            get
            {
                Pane pane = ContainerPane;
                if (pane == null)
                    return LastManager != null && LastManager.IsHidden(this) ? DockableContentState.Hidden : DockableContentState.None;
                if (pane.Parent is FloatingWindow)
                    return DockableContentState.FloatingWindow;
                if (pane is DocumentPane)
                    return DockableContentState.Document;
                return DockableContentState.Docked;
            }
        }

        /// <summary>
        /// Docks the content in the manager's first DockablePane (one is added when there is
        /// none) and activates it.
        /// </summary>
        public void Show(DockingManager manager)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            if (State != DockableContentState.Docked || Manager != manager)
            {
                MoveTo(manager);
                manager.GetOrAddDockablePane().Items.Add(this);
            }
            Activate();
        }

        /// <summary>
        /// Puts the content into the manager's main document pane and activates it. Throws when
        /// the manager has no DocumentPane.
        /// </summary>
        public void ShowAsDocument(DockingManager manager)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            DocumentPane pane = manager.MainDocumentPane;
            if (pane == null)
                throw new InvalidOperationException("The DockingManager has no DocumentPane.");
            if (ContainerPane != pane)
            {
                MoveTo(manager);
                pane.Items.Add(this);
            }
            Activate();
        }

        /// <summary>
        /// Opens the content alone in a floating window of FloatingWindowSize. The stand-in has no
        /// drag docking, so dockableWindow and anchor are not used.
        /// </summary>
        public void ShowAsFloatingWindow(DockingManager manager, bool dockableWindow, AnchorStyle anchor)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            if (State == DockableContentState.FloatingWindow && Manager == manager)
            {
                Activate();
                return;
            }

            MoveTo(manager);
            DockablePane pane = new DockablePane();
            pane.Items.Add(this);
            FloatingWindow window = new DockableFloatingWindow(manager)
            {
                Content = pane,
                Title = Title,
                Width = FloatingWindowSize.Width,
                Height = FloatingWindowSize.Height
            };
            Window owner = Window.GetWindow(manager);
            if (owner != null && owner.IsLoaded)
                window.Owner = owner;
            manager.AddFloatingWindow(window);
            window.Show();
            Activate();
        }

        /// <summary>
        /// Takes the content out of its pane; its manager keeps it in the Hidden state.
        /// </summary>
        public override void Hide()
        {
            DockingManager manager = Manager;
            base.Hide();
            if (manager != null)
                manager.AddHidden(this);
        }

        private void MoveTo(DockingManager manager)
        {
            Detach();
            if (LastManager != null)
                LastManager.RemoveHidden(this);
            LastManager = manager;
        }
    }
}
