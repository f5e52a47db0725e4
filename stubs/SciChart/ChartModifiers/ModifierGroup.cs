// Stand-in for the third-party SciChart v3 WPF chart library: several modifiers set as one.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Markup;

namespace Abt.Controls.SciChart.ChartModifiers
{
    /// <summary>
    /// The child modifiers (the XAML content) are its logical children.
    /// </summary>
    [ContentProperty("ChildModifiers")]
    public class ModifierGroup : ChartModifierBase
    {
        /// <summary>
        /// Unlike SciChart's ModifierGroup, which passes modifier mouse events on to each child,
        /// this stub never forwards OnModifierMouseMove to these children.
        /// </summary>
        private readonly ObservableCollection<ChartModifierBase> childModifiers = new ObservableCollection<ChartModifierBase>();

        public ModifierGroup()
        {
            childModifiers.CollectionChanged += ChildModifiers_CollectionChanged;
        }

        public ObservableCollection<ChartModifierBase> ChildModifiers
        {
            get { return childModifiers; }
        }

        protected override IEnumerator LogicalChildren
        {
            get { return childModifiers.GetEnumerator(); }
        }

        private void ChildModifiers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                    RemoveLogicalChild(item);
            }
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                    AddLogicalChild(item);
            }
        }
    }
}
