// Stand-in for the third-party AvalonDock docking library (customised 1.x): the side a content
// docks to.

namespace AvalonDock
{
    public enum AnchorStyle
    {
        None,
        Top
    }
}
