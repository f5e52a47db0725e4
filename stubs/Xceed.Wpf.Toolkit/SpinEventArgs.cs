// Stand-in for the third-party Xceed WPF Toolkit control library: the data of a Spin event.
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    public class SpinEventArgs : RoutedEventArgs
    {
        public SpinEventArgs(SpinDirection direction)
        {
            Direction = direction;
        }

        public SpinDirection Direction { get; private set; }
    }
}
