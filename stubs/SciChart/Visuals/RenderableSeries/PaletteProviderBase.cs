// Stand-in for the third-party SciChart v3 WPF chart library: the base of per-point colouring.
using System.Windows.Media;

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    public abstract class PaletteProviderBase
    {
        /// <summary>
        /// The colour of the point (xValue, yValue) of series; null keeps the series colour.
        /// </summary>
        public virtual Color? GetColor(IRenderableSeries series, double xValue, double yValue)
        {
            return null;
        }
    }
}
