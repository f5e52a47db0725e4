/*
 * Code-behind for the facade settings control, which only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.Views.Settings
{
    /// <summary>
    /// FacadeSettings.xaml 的交互逻辑
    /// </summary>
    public partial class FacadeSettings : UserControl
    {
        public FacadeSettings()
        {
            InitializeComponent();
        }

      

        /// <summary>
        /// The passed instance is not read, so this behaves like the parameterless constructor.
        /// </summary>
        public FacadeSettings(FacadeSettings fs)
            : this()
        {
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
