// Stand-in for the third-party SciChart v3 WPF chart library: a mouse event passed to chart
// modifiers.
using System;
using System.Windows;

namespace Abt.Controls.SciChart.Utility.Mouse
{
    public class ModifierMouseArgs : EventArgs
    {
        /// <summary>
        /// The mouse position on the chart.
        /// </summary>
        public Point MousePoint { get; set; }

        /// <summary>
        /// True for the modifier the event started at, false for those of its mouse event group.
        /// </summary>
        public bool IsMaster { get; set; }
    }
}
