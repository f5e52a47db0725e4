using System.ComponentModel;

namespace SELREREX.TradePeak.Controls
{
    /// <summary>
    /// Base of the bindable items of the tree controls: raises PropertyChanged by name.
    /// </summary>
    public class TbEntityBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
