/*
 * updateCount counts nested BeginUpdate calls, and isChanged notes whether a collection change was
 * held back while the count was above zero. Only the call that brings the count back to zero
 * raises notifications.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace SELREREX.Utility.Common
{
    /// <summary>
    /// An observable collection whose changes can be batched: between BeginUpdate and EndUpdate
    /// no notification is raised, and the last EndUpdate raises one Reset if anything changed.
    /// </summary>
    public class LockableCollection<T> : ObservableCollection<T>
    {
        private int updateCount;
        private bool isChanged;

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            // An EndUpdate without a matching BeginUpdate does nothing, so the count never goes
            // below zero.
            if (updateCount == 0)
            {
                return;
            }
            updateCount--;
            if (updateCount == 0 && isChanged)
            {
                isChanged = false;
                // Count and Item[] are raised here because their own notifications were dropped
                // during the update. Example: BeginUpdate twice, then Add, then EndUpdate leaves
                // the count at 1 and raises nothing. The second EndUpdate raises these three.
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Replaces the content with the given items, with one notification.
        /// </summary>
        public void Assign(IEnumerable<T> items)
        {
            BeginUpdate();
            try
            {
                Clear();
                if (items != null)
                {
                    foreach (T item in items)
                    {
                        Add(item);
                    }
                }
            }
            finally
            {
                // This runs in finally, so an exception while enumerating items still ends the
                // batch and the collection does not stay silent.
                EndUpdate();
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (updateCount > 0)
            {
                isChanged = true;
                return;
            }
            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (updateCount > 0)
            {
                // Property changes are dropped here, not recorded. EndUpdate raises Count and
                // Item[] itself, but only when a collection change was held back.
                return;
            }
            base.OnPropertyChanged(e);
        }
    }
}
