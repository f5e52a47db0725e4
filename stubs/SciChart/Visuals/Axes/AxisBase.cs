// Stand-in for the third-party SciChart v3 WPF chart library: the chart axes.
using System.Windows;

namespace Abt.Controls.SciChart.Visuals.Axes
{
    /// <summary>
    /// Holds the axis settings. A FrameworkElement so they can be bound in XAML; the surface makes
    /// it a logical child, so it takes the surface's DataContext.
    /// </summary>
    public abstract class AxisBase : FrameworkElement
    {
        public static readonly DependencyProperty VisibleRangeProperty =
            DependencyProperty.Register("VisibleRange", typeof(IRange), typeof(AxisBase), new PropertyMetadata(null));

        public static readonly DependencyProperty GrowByProperty =
            DependencyProperty.Register("GrowBy", typeof(DoubleRange), typeof(AxisBase), new PropertyMetadata(null));

        public static readonly DependencyProperty TextFormattingProperty =
            DependencyProperty.Register("TextFormatting", typeof(string), typeof(AxisBase), new PropertyMetadata(null));

        public static readonly DependencyProperty CursorTextFormattingProperty =
            DependencyProperty.Register("CursorTextFormatting", typeof(string), typeof(AxisBase), new PropertyMetadata(null));

        /// <summary>
        /// The part of the data shown: an IndexRange on a category axis.
        /// </summary>
        public IRange VisibleRange
        {
            get { return (IRange)GetValue(VisibleRangeProperty); }
            set { SetValue(VisibleRangeProperty, value); }
        }

        /// <summary>
        /// The room added below (Min) and above (Max) the data, as fractions of its range.
        /// </summary>
        public DoubleRange GrowBy
        {
            get { return (DoubleRange)GetValue(GrowByProperty); }
            set { SetValue(GrowByProperty, value); }
        }

        /// <summary>
        /// The format of the axis labels.
        /// </summary>
        public string TextFormatting
        {
            get { return (string)GetValue(TextFormattingProperty); }
            set { SetValue(TextFormattingProperty, value); }
        }

        /// <summary>
        /// The format of the cursor label on the axis.
        /// </summary>
        public string CursorTextFormatting
        {
            get { return (string)GetValue(CursorTextFormattingProperty); }
            set { SetValue(CursorTextFormattingProperty, value); }
        }
    }

    public class NumericAxis : AxisBase
    {
    }

    public class DateTimeAxis : AxisBase
    {
        public static readonly DependencyProperty SubDayTextFormattingProperty =
            DependencyProperty.Register("SubDayTextFormatting", typeof(string), typeof(DateTimeAxis), new PropertyMetadata(null));

        /// <summary>
        /// The label format used when the visible range is shorter than a day.
        /// </summary>
        public string SubDayTextFormatting
        {
            get { return (string)GetValue(SubDayTextFormattingProperty); }
            set { SetValue(SubDayTextFormattingProperty, value); }
        }
    }

    /// <summary>
    /// A date axis that spaces the points evenly by index (gaps such as nights are left out).
    /// </summary>
    public class CategoryDateTimeAxis : AxisBase
    {
        public static readonly DependencyProperty SubDayTextFormattingProperty =
            DateTimeAxis.SubDayTextFormattingProperty.AddOwner(typeof(CategoryDateTimeAxis));

        public string SubDayTextFormatting
        {
            get { return (string)GetValue(SubDayTextFormattingProperty); }
            set { SetValue(SubDayTextFormattingProperty, value); }
        }
    }
}
