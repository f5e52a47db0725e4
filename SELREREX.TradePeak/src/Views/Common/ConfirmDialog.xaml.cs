/*
 * Modal yes/no dialog whose XAML binds to the window itself for its message text and font size. OK
 * sets DialogResult true and Cancel sets it false; when the dialog was opened with ShowDialog,
 * either one closes it.
 */
using SELREREX.TradePeak.Controls;
using System.Windows;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// ConfirmDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ConfirmDialog : BaseWindow
    {
        public string Message { get; set; }
        private double msgFontSize = 16;
        public double MsgFontSize
        {
            get { return msgFontSize; }
            set { msgFontSize = value; }
        }

        public ConfirmDialog()
        {
            InitializeComponent();
            // Binding to the window itself lets the XAML read Message and MsgFontSize directly.
            DataContext = this;
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
