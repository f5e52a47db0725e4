// Stand-in for the third-party SciChart v3 WPF chart library: the base of chart modifiers
// (cursor, zoom, ...), set on a chart surface's ChartModifier.
using System.Windows;
using Abt.Controls.SciChart.Utility.Mouse;

namespace Abt.Controls.SciChart.ChartModifiers
{
    /// <summary>
    /// A FrameworkElement so it can be named and bound in XAML; the surface makes it a logical
    /// child, so it takes the surface's DataContext.
    /// </summary>
    public abstract class ChartModifierBase : FrameworkElement
    {
        /// <summary>
        /// Handles a mouse move over the chart. The stand-in draws nothing, so this does nothing.
        /// </summary>
        public virtual void OnModifierMouseMove(ModifierMouseArgs e)
        {
        }
    }
}
