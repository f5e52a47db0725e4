/*
 * Base class that gives entities change notification for binding, a shallow-copy helper and a
 * bindable Index.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SELREREX.TradePeak.Entity
{
    public class ObservableEntity : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected internal virtual void RaisePropertyChanged(string PropertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field, including the PropertyChanged delegate, so the copy
        /// notifies the same subscribers and shares referenced objects.
        /// </summary>
        public object TBMemberwiseClone()
        {
            return this.MemberwiseClone();
        }
        // UI 中绑定所用的Index
        private int index = 0;
        public int Index
        {
            get { return this.index; }
            set
            {
                this.index = value;
                this.RaisePropertyChanged("Index");
            }
        }
    }

}
