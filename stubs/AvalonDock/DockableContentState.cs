// Stand-in for the third-party AvalonDock docking library (customised 1.x): where a
// DockableContent currently is.

namespace AvalonDock
{
    public enum DockableContentState
    {
        /// <summary>Not shown in any manager yet.</summary>
        None,
        /// <summary>In a DockablePane of its manager.</summary>
        Docked,
        /// <summary>In the pane of a floating window.</summary>
        FloatingWindow,
        /// <summary>In a DocumentPane.</summary>
        Document,
        /// <summary>Out of every pane; its manager keeps it so it can be shown again.</summary>
        Hidden
    }
}
