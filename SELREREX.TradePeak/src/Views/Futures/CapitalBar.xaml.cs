using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// The capital of the linked accounts, added up, in the main window's status bar.
    /// </summary>
    public partial class CapitalBar : UserControl
    {
        public CapitalBar()
        {
            InitializeComponent();
        }
    }
}
