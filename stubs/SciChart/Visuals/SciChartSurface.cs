// Stand-in for the third-party SciChart v3 WPF chart library: the chart surface.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart.Visuals
{
    /// <summary>
    /// Holds its series, axes and modifier; it draws nothing. The axes and the modifier are its
    /// logical children, so bindings on them use the surface's DataContext.
    /// </summary>
    public class SciChartSurface : Control
    {
        public static readonly DependencyProperty RenderableSeriesProperty =
            DependencyProperty.Register("RenderableSeries", typeof(ObservableCollection<IRenderableSeries>), typeof(SciChartSurface), new PropertyMetadata(null));

        public static readonly DependencyProperty XAxisProperty =
            DependencyProperty.Register("XAxis", typeof(AxisBase), typeof(SciChartSurface), new PropertyMetadata(null, OnLogicalChildChanged));

        public static readonly DependencyProperty YAxisProperty =
            DependencyProperty.Register("YAxis", typeof(AxisBase), typeof(SciChartSurface), new PropertyMetadata(null, OnLogicalChildChanged));

        public static readonly DependencyProperty ChartModifierProperty =
            DependencyProperty.Register("ChartModifier", typeof(ChartModifierBase), typeof(SciChartSurface), new PropertyMetadata(null, OnLogicalChildChanged));

        public SciChartSurface()
        {
            RenderableSeries = new ObservableCollection<IRenderableSeries>();
        }

        public ObservableCollection<IRenderableSeries> RenderableSeries
        {
            get { return (ObservableCollection<IRenderableSeries>)GetValue(RenderableSeriesProperty); }
            set { SetValue(RenderableSeriesProperty, value); }
        }

        public AxisBase XAxis
        {
            get { return (AxisBase)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public AxisBase YAxis
        {
            get { return (AxisBase)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        public ChartModifierBase ChartModifier
        {
            get { return (ChartModifierBase)GetValue(ChartModifierProperty); }
            set { SetValue(ChartModifierProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                List<object> children = new List<object>();
                if (XAxis != null)
                    children.Add(XAxis);
                if (YAxis != null)
                    children.Add(YAxis);
                if (ChartModifier != null)
                    children.Add(ChartModifier);
                return children.GetEnumerator();
            }
        }

        private static void OnLogicalChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SciChartSurface surface = (SciChartSurface)d;
            if (e.OldValue != null)
                surface.RemoveLogicalChild(e.OldValue);
            if (e.NewValue != null)
                surface.AddLogicalChild(e.NewValue);
        }
    }

    /// <summary>
    /// The surface preset for price charts (a category date X axis and a numeric Y axis in the
    /// real library); the stand-in adds nothing to SciChartSurface.
    /// </summary>
    public class SciStockChart : SciChartSurface
    {
    }
}
