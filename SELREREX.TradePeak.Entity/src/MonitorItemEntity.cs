/*
 * Wraps a monitor item for binding and a monitor parameter for serialization. The item wrapper
 * raises a change notification when the item is replaced, while the parameter wrapper is a plain
 * [Serializable] holder with no notifications.
 */
using System;
using CppBllWrapper;

namespace SELREREX.TradePeak.Entity
{
    public class MonitorItemEntity : ObservableEntity
    {
        // Properties

        private CppBllWrapper.MonitorItem monitorItem;
        public CppBllWrapper.MonitorItem MonitorItem
        {
            get { return this.monitorItem; }
            set
            {
                this.monitorItem = value;
                this.RaisePropertyChanged("MonitorItem");
            }
        }

        // Constructor

        public MonitorItemEntity()
        {
            // Assigning through the property raises PropertyChanged, but no handler can be
            // attached yet during construction.
            MonitorItem = new MonitorItem();
        }

        public MonitorItemEntity(MonitorItem monitorItem)
        {
            MonitorItem = monitorItem;
        }
    }

    [Serializable]
    public class MonitorParamEntity
    {
        public MonitorParamEntity()
        {
            MonitorParam = new MonitorParam();
        }

        public MonitorParamEntity(MonitorParam monitorParam)
        {
            MonitorParam = monitorParam;
        }

        public CppBllWrapper.MonitorParam MonitorParam { get; set; }
    }
}
