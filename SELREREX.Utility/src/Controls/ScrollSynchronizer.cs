/*
 * Keeps the horizontal scroll positions of grouped scroll viewers equal. Setting the attached
 * ScrollGroup string adds a viewer to one shared static map from viewer to group name. It also
 * lines the viewer up with an existing member and subscribes to its ScrollChanged and Unloaded
 * events. A horizontal scroll of one member is then copied to every other member of the same
 * group. Unloaded clears the value, which removes the viewer and its handlers, so SetScrollGroup
 * has to be called again for a viewer that is loaded again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SELREREX.Utility.Controls
{
    /// <summary>
    /// Keeps the horizontal offsets of the scroll viewers of one group in step, such as a grid
    /// and the grid of its totals below it. A viewer leaves its group when it is unloaded.
    /// </summary>
    public static class ScrollSynchronizer
    {
        /// <summary>
        /// The default null means no group; the change handler ignores any target that is not a
        /// ScrollViewer.
        /// </summary>
        public static readonly DependencyProperty ScrollGroupProperty =
            DependencyProperty.RegisterAttached("ScrollGroup", typeof(string), typeof(ScrollSynchronizer), new PropertyMetadata(null, OnScrollGroupChanged));

        /// <summary>
        /// Shared by all groups; each viewer appears at most once, mapped to its current group
        /// name.
        /// </summary>
        private static readonly Dictionary<ScrollViewer, string> scrollViewers = new Dictionary<ScrollViewer, string>();

        public static void SetScrollGroup(ScrollViewer scrollViewer, string group)
        {
            scrollViewer.SetValue(ScrollGroupProperty, group);
        }

        private static void OnScrollGroupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollViewer scrollViewer = d as ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }
            // When a viewer moves from one group to another, it is first removed and unsubscribed,
            // so its handlers are never attached twice.
            if (e.OldValue != null)
            {
                scrollViewers.Remove(scrollViewer);
                scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
                scrollViewer.Unloaded -= ScrollViewer_Unloaded;
            }
            string group = e.NewValue as string;
            if (group != null)
            {
                // Any existing member serves as the reference, since members are kept at the same
                // offset; for example, a grid at offset 120 makes a newly added totals grid jump
                // to 120.
                ScrollViewer member = scrollViewers.Where(p => p.Value == group).Select(p => p.Key).FirstOrDefault();
                if (member != null)
                {
                    scrollViewer.ScrollToHorizontalOffset(member.HorizontalOffset);
                }
                scrollViewers[scrollViewer] = group;
                scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
                scrollViewer.Unloaded += ScrollViewer_Unloaded;
            }
        }

        private static void ScrollViewer_Unloaded(object sender, RoutedEventArgs e)
        {
            ((ScrollViewer)sender).ClearValue(ScrollGroupProperty);
        }

        private static void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer changed = (ScrollViewer)sender;
            // ScrollChanged bubbles, so events coming from scroll viewers nested inside this one
            // are ignored; vertical-only scrolls carry a HorizontalChange of 0 and are skipped.
            if (e.OriginalSource != changed || e.HorizontalChange == 0)
            {
                return;
            }
            string group = scrollViewers[changed];
            // The matching viewers are copied into a list first, so the shared map is not being
            // enumerated while other viewers' offsets change.
            foreach (ScrollViewer other in scrollViewers.Where(p => p.Value == group && p.Key != changed).Select(p => p.Key).ToList())
            {
                // This check ends the echo: when a follower's own ScrollChanged arrives, every
                // viewer already sits at its offset, so nothing is scrolled again.
                if (other.HorizontalOffset != changed.HorizontalOffset)
                {
                    other.ScrollToHorizontalOffset(changed.HorizontalOffset);
                }
            }
        }
    }
}
