// Stand-in for the third-party SciChart v3 WPF chart library: the base of the renderable series.
using System.Windows;
using System.Windows.Media;
using Abt.Controls.SciChart.Model.DataSeries;

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    /// <summary>
    /// Holds its data series and colours. Nothing is drawn, so no pixel lies on a point and every
    /// hit test is empty.
    /// </summary>
    public abstract class BaseRenderableSeries : IRenderableSeries
    {
        public IDataSeries DataSeries { get; set; }

        public Color SeriesColor { get; set; }

        /// <summary>
        /// Gives the colour of single points; null from it keeps SeriesColor.
        /// </summary>
        public PaletteProviderBase PaletteProvider { get; set; }

        public HitTestInfo VerticalSliceHitTest(Point point, bool interpolate)
        {
            return new HitTestInfo();
        }

        /// <summary>
        /// Every hit test is empty, so there is no series info.
        /// </summary>
        public SeriesInfo GetSeriesInfo(HitTestInfo hitTestInfo)
        {
            return null;
        }
    }

    public class FastLineRenderableSeries : BaseRenderableSeries
    {
    }

    public class FastColumnRenderableSeries : BaseRenderableSeries
    {
    }

    public class FastCandlestickRenderableSeries : BaseRenderableSeries
    {
    }
}
