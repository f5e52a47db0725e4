/*
 * Supplies the tooltip template for XY series info from TsclineTemplate, and defers every other
 * item to the base selector. TsclineTemplate defaults to the "TscLineTooltipTemplate" application
 * resource when that key exists at construction. It stays null when the key is missing, and a
 * value set later through the dependency property replaces it.
 */
using Abt.Controls.SciChart;
using System.Windows;

namespace SELREREX.TradePeak.Views.Common
{
    public class CustomTscLineTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Changes pass through the base selector's OnDefautlTemplateDependencyPropertyChanged
        /// callback.
        /// </summary>
        public static readonly DependencyProperty TsclineTemplateProperty = DependencyProperty.Register("TsclineTemplate", typeof(DataTemplate)
            , typeof(CustomTscLineTemplateSelector), new PropertyMetadata(OnDefautlTemplateDependencyPropertyChanged));

        public CustomTscLineTemplateSelector()
        {
            this.DefaultStyleKey = typeof(CustomKlineTemplateSelector);

            //以下代码必须写在构造函数内。如果写在静态构造函数，Application.Current 为 null
            if (Application.Current.Resources.Contains("TscLineTooltipTemplate"))
            {
                TsclineTemplate = Application.Current.Resources["TscLineTooltipTemplate"] as DataTemplate;
            }
        }

        public DataTemplate TsclineTemplate
        {
            get
            {
                return (DataTemplate)GetValue(TsclineTemplateProperty);
            }
            set
            {
                SetValue(TsclineTemplateProperty, value);
            }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Only XySeriesInfo items are matched here; all other items fall through to the base
            // selector.
            if (item is XySeriesInfo)
            {
                return TsclineTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
