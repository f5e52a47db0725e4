// Stand-in for the third-party AvalonDock docking library (customised 1.x): the panel that lays
// panes side by side.
using System;
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    /// <summary>
    /// Lays its children in a row (Horizontal) or a column (Vertical). Each child takes its
    /// ResizeWidth (ResizeHeight): pixels, or a share of the room the pixel sizes leave. Auto
    /// counts as 1*.
    /// </summary>
    public class ResizingPanel : Panel
    {
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(ResizingPanel),
                new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty ResizeWidthProperty =
            DependencyProperty.RegisterAttached("ResizeWidth", typeof(GridLength), typeof(ResizingPanel),
                new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty ResizeHeightProperty =
            DependencyProperty.RegisterAttached("ResizeHeight", typeof(GridLength), typeof(ResizingPanel),
                new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public static GridLength GetResizeWidth(DependencyObject element)
        {
            return (GridLength)element.GetValue(ResizeWidthProperty);
        }

        public static void SetResizeWidth(DependencyObject element, GridLength value)
        {
            element.SetValue(ResizeWidthProperty, value);
        }

        public static GridLength GetResizeHeight(DependencyObject element)
        {
            return (GridLength)element.GetValue(ResizeHeightProperty);
        }

        public static void SetResizeHeight(DependencyObject element, GridLength value)
        {
            element.SetValue(ResizeHeightProperty, value);
        }

        /// <summary>
        /// Unlike AvalonDock's ResizingPanel, this stub puts no splitters between its children, so
        /// sizes change only through ResizeWidth and ResizeHeight, never by dragging.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            bool horizontal = Orientation == Orientation.Horizontal;
            double[] lengths = GetLengths(horizontal ? availableSize.Width : availableSize.Height);
            double along = 0, across = 0;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                UIElement child = InternalChildren[i];
                child.Measure(horizontal ? new Size(lengths[i], availableSize.Height) : new Size(availableSize.Width, lengths[i]));
                along += lengths[i];
                across = Math.Max(across, horizontal ? child.DesiredSize.Height : child.DesiredSize.Width);
            }
            return horizontal ? new Size(along, across) : new Size(across, along);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            bool horizontal = Orientation == Orientation.Horizontal;
            double[] lengths = GetLengths(horizontal ? finalSize.Width : finalSize.Height);
            double offset = 0;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                Rect rect = horizontal
                    ? new Rect(offset, 0, lengths[i], finalSize.Height)
                    : new Rect(0, offset, finalSize.Width, lengths[i]);
                InternalChildren[i].Arrange(rect);
                offset += lengths[i];
            }
            return finalSize;
        }

        /// <summary>
        /// Pixel lengths first, then the rest shared by the star weights. With no bound on the
        /// room, star children get nothing.
        /// </summary>
        private double[] GetLengths(double total)
        {
            bool horizontal = Orientation == Orientation.Horizontal;
            double[] lengths = new double[InternalChildren.Count];
            double fixedSum = 0, stars = 0;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                GridLength length = horizontal ? GetResizeWidth(InternalChildren[i]) : GetResizeHeight(InternalChildren[i]);
                if (length.IsAbsolute)
                {
                    lengths[i] = length.Value;
                    fixedSum += length.Value;
                }
                else
                {
                    stars += length.IsStar ? length.Value : 1;
                }
            }

            double rest = double.IsInfinity(total) ? 0 : Math.Max(0, total - fixedSum);
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                GridLength length = horizontal ? GetResizeWidth(InternalChildren[i]) : GetResizeHeight(InternalChildren[i]);
                if (!length.IsAbsolute && stars > 0)
                    lengths[i] = rest * (length.IsStar ? length.Value : 1) / stars;
            }
            return lengths;
        }
    }
}
