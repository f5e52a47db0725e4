// Stand-in for the third-party SciChart v3 WPF chart library: a range an axis can show.

namespace Abt.Controls.SciChart
{
    /// <summary>
    /// Implemented by IndexRange and DoubleRange, so either can be an axis VisibleRange.
    /// </summary>
    public interface IRange
    {
    }
}
