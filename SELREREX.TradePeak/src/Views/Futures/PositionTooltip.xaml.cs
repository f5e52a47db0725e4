using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// Interaction logic for PositionTooltip.xaml
    /// </summary>
    public partial class PositionTooltip : UserControl
    {
        public PositionTooltip()
        {
            // InitializeComponent loads the XAML layout; named elements are null before this call.
            InitializeComponent();
        }
    }
}
