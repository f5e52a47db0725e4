/*
 * Code-behind for the add-trade-user view, which only loads its XAML.
 */
namespace SELREREX.TradePeak.Views.Account
{
    /// <summary>
    /// AddTradeUser.xaml 的交互逻辑
    /// </summary>
    public partial class AddTradeUser
    {
        public AddTradeUser()
        {
            InitializeComponent();
        }
    }
}
