// Stand-in for the third-party SciChart v3 WPF chart library: a content control that picks its
// ContentTemplate from its Content (not System.Windows.Controls.DataTemplateSelector).
using System.Windows;
using System.Windows.Controls;

namespace Abt.Controls.SciChart
{
    public class DataTemplateSelector : ContentControl
    {
        /// <summary>
        /// The template for item. The base picks none.
        /// </summary>
        public virtual DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return null;
        }

        /// <summary>
        /// Change handler for the template properties of derived selectors: picks the template
        /// again for the current content.
        /// </summary>
        protected static void OnDefautlTemplateDependencyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataTemplateSelector selector = d as DataTemplateSelector;
            if (selector != null)
                selector.ContentTemplate = selector.SelectTemplate(selector.Content, selector);
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            ContentTemplate = SelectTemplate(newContent, this);
        }
    }
}
