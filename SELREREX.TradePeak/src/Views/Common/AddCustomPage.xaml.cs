/*
 * Collects a title and an icon file path for a new custom page and reports the user's choice
 * through the hosting window's DialogResult. OK copies both text boxes into CustomPageInfo before
 * setting the result to true, so a caller should read CustomPageInfo only after a true result.
 * Cancel sets false and leaves CustomPageInfo as the empty ModuleType built in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels.Common;
using System.Windows.Forms;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// AddCustomPage.xaml 的交互逻辑
    /// </summary>
    public partial class AddCustomPage : UserControlCustomPage
    {
        /// <summary>
        /// Created in the constructor so it is never null; it stays blank until OK is pressed.
        /// </summary>
        public ModuleType CustomPageInfo;
        public AddCustomPage()
        {
            CustomPageInfo = new ModuleType();

            InitializeComponent();
            // Focus is set on Loaded because the text box cannot take keyboard focus before it is
            // in a live visual tree.
            this.Loaded += (param0, param1) =>
            {
                this.tbPageName.Focus();
            };


        }
              
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            CustomPageInfo.ModuleTitle = this.tbPageName.Text;
            CustomPageInfo.ModuleImage = this.tbPageIcon.Text;
            // GetWindow returns null when the page is not hosted in a window; CustomPageInfo is
            // still updated, but nothing closes.
            Window parentWindow = Window.GetWindow(this);
            if (parentWindow != null)
            {
                parentWindow.DialogResult = true;
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Window parentWindow = Window.GetWindow(this);
            if (parentWindow != null)
            {
                parentWindow.DialogResult = false;
            }
        }

        private void btnFile_Click(object sender, RoutedEventArgs e)
        {
            // This is the Windows Forms dialog, so its result is compared with the Windows Forms
            // DialogResult enum, not a WPF bool?.
            OpenFileDialog open = new OpenFileDialog();
          
            var result = open.ShowDialog();
            switch (result)
            {
                case System.Windows.Forms.DialogResult.OK:

                    string path = open.FileName;
                    tbPageIcon.Text = path;
                    tbPageIcon.ToolTip = path;

                    break;
                // Any result other than OK, such as Cancel, clears a previously chosen path
                // instead of keeping it.
                default:
                    tbPageIcon.Text = null;
                    tbPageIcon.ToolTip = null;
                    break;
            }
        }
    }
}
