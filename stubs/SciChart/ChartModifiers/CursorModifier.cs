// Stand-in for the third-party SciChart v3 WPF chart library: the crosshair cursor modifier.

namespace Abt.Controls.SciChart.ChartModifiers
{
    /// <summary>
    /// SeriesData lists the series values under the cursor. No hit test finds a point in the
    /// stand-in, so the list stays empty.
    /// </summary>
    public class CursorModifier : ChartModifierBase
    {
        private readonly ChartDataObject seriesData = new ChartDataObject();

        public ChartDataObject SeriesData
        {
            get { return seriesData; }
        }
    }
}
