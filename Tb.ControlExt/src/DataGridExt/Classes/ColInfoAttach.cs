using System.Windows;
using System.Windows.Controls;

namespace Tb.ControlExt.DataGridExt.Classes
{
    /// <summary>
    /// The attached property Field: the name a column is known by in the saved layout and in the
    /// column chooser. A column without one is known by its header text.
    /// </summary>
    public static class ColInfoAttach
    {
        public static readonly DependencyProperty FieldProperty =
            DependencyProperty.RegisterAttached("Field", typeof(string), typeof(ColInfoAttach), new PropertyMetadata(null));

        public static string GetField(DataGridColumn column)
        {
            string field = (string)column.GetValue(FieldProperty);
            if (string.IsNullOrEmpty(field))
            {
                field = column.Header as string;
            }
            return field;
        }

        public static void SetField(DataGridColumn column, string value)
        {
            column.SetValue(FieldProperty, value);
        }
    }
}
