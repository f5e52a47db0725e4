// Stand-in for the third-party Xceed WPF Toolkit control library: the way a spinner turns.

namespace Xceed.Wpf.Toolkit
{
    public enum SpinDirection
    {
        Increase,
        Decrease
    }
}
