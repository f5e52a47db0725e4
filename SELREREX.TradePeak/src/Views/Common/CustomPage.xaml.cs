namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// CustomPage.xaml 的交互逻辑
    /// </summary>
    public partial class CustomPage : UserControlCustomPage
    {
        /// <summary>
        /// A user-defined page: an empty DockingManager that the chosen modules are docked into.
        /// </summary>
        public CustomPage()
        {
            InitializeComponent();
        }
    }
}
