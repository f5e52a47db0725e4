// Stand-in for the third-party SciChart v3 WPF chart library: a series a chart surface draws.
using System.Windows;
using Abt.Controls.SciChart.Model.DataSeries;

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    public interface IRenderableSeries
    {
        IDataSeries DataSeries { get; set; }

        /// <summary>
        /// The point at the X pixel of point; interpolate asks for a value between points.
        /// </summary>
        HitTestInfo VerticalSliceHitTest(Point point, bool interpolate);

        SeriesInfo GetSeriesInfo(HitTestInfo hitTestInfo);
    }
}
