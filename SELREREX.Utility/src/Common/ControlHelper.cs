using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace SELREREX.Utility.Common
{
    /// <summary>
    /// Gives the mouse position relative to an element, as MouseEventArgs.GetPosition does.
    /// </summary>
    public delegate Point GetPositionDelegate(IInputElement element);

    /// <summary>
    /// Searches of the visual and logical trees, and hit tests of DataGrid rows.
    /// </summary>
    public static class ControlHelper
    {
        /// <summary>
        /// The first descendant of type T with the given name (any name when it is empty).
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (!IsVisual(parent))
            {
                return null;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T typed = child as T;
                if (typed != null)
                {
                    FrameworkElement element = child as FrameworkElement;
                    if (string.IsNullOrEmpty(childName) || (element != null && element.Name == childName))
                    {
                        return typed;
                    }
                }
                T found = FindChild<T>(child, childName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Every descendant of type T, depth first.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            if (!IsVisual(parent))
            {
                yield break;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T descendant in FindVisualChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The first descendant of type T, depth first, or the element itself when it is a T.
        /// </summary>
        public static T FindVisualFirstChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent is T)
            {
                return (T)parent;
            }
            foreach (T child in FindVisualChildren<T>(parent))
            {
                return child;
            }
            return null;
        }

        /// <summary>
        /// The first element of type T in the logical tree below the element, depth first.
        /// </summary>
        public static T GetLogicalChildContained<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                DependencyObject dep = child as DependencyObject;
                if (dep == null)
                {
                    continue;
                }
                if (dep is T)
                {
                    return (T)dep;
                }
                T found = GetLogicalChildContained<T>(dep);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The ScrollViewer of a control's template, such as a DataGrid's; null before the
        /// template is applied.
        /// </summary>
        public static ScrollViewer GetScrollViewer(DependencyObject element)
        {
            return FindVisualFirstChild<ScrollViewer>(element);
        }

        /// <summary>
        /// The text box of an editable ComboBox.
        /// </summary>
        public static TextBox GetEditableTextBox(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return null;
            }
            comboBox.ApplyTemplate();
            return comboBox.Template == null ? null : comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
        }

        /// <summary>
        /// Index of the item whose row is under the mouse, or -1.
        /// </summary>
        public static int GetDataGridItemCurrentRowIndex(DataGrid dataGrid, GetPositionDelegate getPosition)
        {
            if (dataGrid == null || getPosition == null)
            {
                return -1;
            }
            for (int i = 0; i < dataGrid.Items.Count; i++)
            {
                DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
                if (row == null)
                {
                    continue;
                }
                Rect bounds = VisualTreeHelper.GetDescendantBounds(row);
                if (bounds.Contains(getPosition(row)))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The item whose row is under the mouse, or null; index gets its index, or -1.
        /// </summary>
        public static object GetDataGridItemCurrentRow(DataGrid dataGrid, GetPositionDelegate getPosition, out int index)
        {
            index = GetDataGridItemCurrentRowIndex(dataGrid, getPosition);
            return index < 0 ? null : dataGrid.Items[index];
        }

        private static bool IsVisual(DependencyObject element)
        {
            return element is Visual || element is Visual3D;
        }
    }
}
