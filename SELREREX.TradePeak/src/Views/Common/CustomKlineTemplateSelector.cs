/*
 * Picks a tooltip template for chart series info: OHLC series get KlineTemplate, XY series get
 * TicklineTemplate, and anything else goes to the base selector. Both templates start from
 * application resources read in the constructor. Values set through their dependency properties,
 * for example in XAML, replace those defaults, because XAML assigns properties after construction.
 */
using Abt.Controls.SciChart;
using System.Windows;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Views.Common
{
    public class CustomKlineTemplateSelector : DataTemplateSelector
    {
        public CustomKlineTemplateSelector()
        {
            this.DefaultStyleKey = typeof(CustomKlineTemplateSelector);

            //以下代码必须写在构造函数内。如果写在静态构造函数，Application.Current 为 null
            if (Application.Current.Resources.Contains("KlineTooltipTemplate"))
            {
                // "as" yields null when the resource is not a DataTemplate. A missing key leaves
                // the property at its default of null, so SelectTemplate then returns null for
                // that series type.
                KlineTemplate = Application.Current.Resources["KlineTooltipTemplate"] as DataTemplate;
            }

            if (Application.Current.Resources.Contains("TicklineTooltipTemplate"))
            {
                TicklineTemplate = Application.Current.Resources["TicklineTooltipTemplate"] as DataTemplate;
            }
        }

        /// <summary>
        /// Both properties share OnDefautlTemplateDependencyPropertyChanged from the base selector
        /// as their change callback.
        /// </summary>
        public static readonly DependencyProperty KlineTemplateProperty = DependencyProperty.Register("KlineTemplate", typeof(DataTemplate)
            , typeof(CustomKlineTemplateSelector), new PropertyMetadata(OnDefautlTemplateDependencyPropertyChanged));

        public DataTemplate KlineTemplate
        {
            get
            {
                return (DataTemplate)GetValue(KlineTemplateProperty);
            }
            set
            {
                SetValue(KlineTemplateProperty, value);
            }
        }

        public static readonly DependencyProperty TicklineTemplateProperty = DependencyProperty.Register("TicklineTemplate", typeof(DataTemplate)
            , typeof(CustomKlineTemplateSelector), new PropertyMetadata(OnDefautlTemplateDependencyPropertyChanged));

        public DataTemplate TicklineTemplate
        {
            get
            {
                return (DataTemplate)GetValue(TicklineTemplateProperty);
            }
            set
            {
                SetValue(TicklineTemplateProperty, value);
            }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // OhlcSeriesInfo is tested first, so an item matching both types gets KlineTemplate.
            if (item is OhlcSeriesInfo)
            {
                return KlineTemplate;
            }
            if (item is XySeriesInfo)
            {
                return TicklineTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
