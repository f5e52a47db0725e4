// Stand-in for the third-party AvalonDock docking library (customised 1.x): the window that holds
// a floating pane.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AvalonDock
{
    /// <summary>
    /// Base of the floating windows. Its Content is the DockablePane of the floated contents.
    /// </summary>
    public abstract class FloatingWindow : Window
    {
        internal FloatingWindow(DockingManager manager)
        {
            Manager = manager;
        }

        internal DockingManager Manager { get; private set; }

        /// <summary>
        /// True when the window closes because its content was dragged back into the dock. The
        /// stand-in has no dragging, so it stays false.
        /// </summary>
        public bool CloseOnEndDrag { get; private set; }
    }

    /// <summary>
    /// The floating window opened by DockableContent.ShowAsFloatingWindow. Closing it hides its
    /// contents in the manager.
    /// </summary>
    internal sealed class DockableFloatingWindow : FloatingWindow
    {
        internal DockableFloatingWindow(DockingManager manager)
            : base(manager)
        {
            ShowInTaskbar = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            DockablePane pane = Content as DockablePane;
            Content = null;
            Manager.RemoveFloatingWindow(this);
            if (pane == null)
                return;

            List<DockableContent> contents = pane.Items.OfType<DockableContent>().ToList();
            foreach (DockableContent content in contents)
            {
                pane.Items.Remove(content);
                Manager.AddHidden(content);
                if (Manager.ActiveContent == content)
                    Manager.ActiveContent = null;
            }
        }
    }
}
