/*
 * Palette provider for a SciChart series that paints points above Threshold in a fixed opaque red,
 * and returns null for all other points so they keep the series' own color.
 */
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.Windows.Media;

namespace SELREREX.TradePeak.Views.Common
{
    public class ColorIfOverThresholdPaletteProvider : PaletteProviderBase
    {
        public double Threshold { get; set; }

        public override Color? GetColor(IRenderableSeries series, double xValue, double yValue)
        {
            if (yValue > Threshold)
            {
                return Color.FromArgb(255, 255, 51, 51);
            }
            return null;
        }
    }
}
