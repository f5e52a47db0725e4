// Stand-in for the third-party SciChart v3 WPF chart library: links the mouse events of chart
// modifiers by group name.
using System.Windows;

namespace Abt.Controls.SciChart.Utility.Mouse
{
    public static class MouseManager
    {
        public static readonly DependencyProperty MouseEventGroupProperty =
            DependencyProperty.RegisterAttached("MouseEventGroup", typeof(string), typeof(MouseManager), new PropertyMetadata(null));

        /// <summary>
        /// Puts element (a chart modifier) into a mouse event group (held only).
        /// </summary>
        public static void SetMouseEventGroup(DependencyObject element, string groupName)
        {
            element.SetValue(MouseEventGroupProperty, groupName);
        }
    }
}
