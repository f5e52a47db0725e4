// Stand-in for the third-party AvalonDock docking library (customised 1.x): a document tab, with
// the fork's tab popup and new-document members.
using System;
using System.Windows;

namespace AvalonDock
{
    public class DocumentContent : ManagedContent
    {
        public static readonly DependencyProperty IsCloseableProperty =
            DependencyProperty.Register("IsCloseable", typeof(bool), typeof(DocumentContent), new PropertyMetadata(true));

        public static readonly DependencyProperty TabPopupContentProperty =
            DependencyProperty.Register("TabPopupContent", typeof(object), typeof(DocumentContent), new PropertyMetadata(null));

        public static readonly DependencyProperty IsShowTabPopupProperty =
            DependencyProperty.Register("IsShowTabPopup", typeof(bool), typeof(DocumentContent), new PropertyMetadata(false));

        public static readonly DependencyProperty TabPopupToolTipProperty =
            DependencyProperty.Register("TabPopupToolTip", typeof(string), typeof(DocumentContent), new PropertyMetadata(null));

        /// <summary>
        /// Raised after the document has been closed and taken out of its pane.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Whether the tab shows a close button.
        /// </summary>
        public bool IsCloseable
        {
            get { return (bool)GetValue(IsCloseableProperty); }
            set { SetValue(IsCloseableProperty, value); }
        }

        /// <summary>
        /// The content of the popup opened from the tab while IsShowTabPopup is true.
        /// </summary>
        public object TabPopupContent
        {
            get { return GetValue(TabPopupContentProperty); }
            set { SetValue(TabPopupContentProperty, value); }
        }

        public bool IsShowTabPopup
        {
            get { return (bool)GetValue(IsShowTabPopupProperty); }
            set { SetValue(IsShowTabPopupProperty, value); }
        }

        public string TabPopupToolTip
        {
            get { return (string)GetValue(TabPopupToolTipProperty); }
            set { SetValue(TabPopupToolTipProperty, value); }
        }

        /// <summary>
        /// Adds the document to the manager's main document pane. The stand-in always docks it
        /// there, so showAsFloatingWindow is not used.
        /// </summary>
        public void Show(DockingManager manager, bool showAsFloatingWindow)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            DocumentPane pane = manager.MainDocumentPane;
            if (pane == null)
                throw new InvalidOperationException("The DockingManager has no DocumentPane.");
            if (ContainerPane != pane)
            {
                Detach();
                LastManager = manager;
                pane.Items.Add(this);
            }
        }

        /// <summary>
        /// Takes the document out of its pane and raises Closed.
        /// </summary>
        public void Close()
        {
            Detach();
            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }
    }
}
