/*
 * A form for sending a note, with text boxes for a QQ number and a phone number. The view model
 * gets this control and raises ClosingRequest, which sets the host window's DialogResult. Typing,
 * spaces and pasting are filtered so that the QQ box takes only digits, and the phone box takes
 * digits and "-". The QQ box is cut to 11 characters and the phone box to 13. When the phone box
 * reaches exactly 13 characters, it is checked against the landline pattern.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELREREX.TradePeak.ViewModels.Common;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Common;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// SendNote.xaml 的交互逻辑
    /// </summary>
    public partial class SendNote : BaseUserControl, IWindowView
    {
        public SendNoteViewModel ViewModel { get { return DataContext as SendNoteViewModel; } }

        public SendNote()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SendNote_Loaded);
            DataContext = new SendNoteViewModel(this);
            // Must come after DataContext is set on the line above, because ViewModel reads
            // DataContext and would be null before that.
            ViewModel.ClosingRequest += new EventHandler<DialogEventArgs>(ViewModel_ClosingRequest);
        }

        private void SendNote_Loaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the focus call on the dispatcher, so it runs after the Loaded
            // handler returns.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                adviseNote.Focus();
                adviseNote.ScrollToEnd();
            }));
        }

        /// <summary>
        /// 关闭ViewModel请求处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ViewModel_ClosingRequest(object sender, DialogEventArgs e)
        {
            Window window = Window.GetWindow(this);
            if (null != window)
            {
                window.DialogResult = e.DialogResult;
            }
        }

        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            // Opens nothing; it always returns true.
            return true;
        }

        public void HideWindows(ViewName viewName)
        {

        }

        /// <summary>
        /// QQ文本框插入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QQ_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Only string data is accepted, and only when every character is a digit. Any other
            // data format cancels the paste.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!SendNote.isNumberic(text))
                    e.CancelCommand();
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// 电话号码文本框插入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Phone_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            //移动电话允许复制和拖动
            if (e.DataObject.GetDataPresent(typeof(String)))
            { 
                   String text = (String)e.DataObject.GetData(typeof(String));
                   // Pasting needs all digits here too, so a pasted "0755-1234" is rejected, even
                   // though "-" can be typed.
                   if (!SendNote.isNumberic(text))
                       e.CancelCommand();
            }
            else 
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// QQ文本框键盘按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QQ_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //禁止空格
            if (e.Key == Key.Space)
            {
                // Spaces are blocked at the key level, as well as by the text-input filter.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 电话号码文本框键盘按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Phone_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)  //禁止空格
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// QQ文本框键盘输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QQ_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // char.IsDigit accepts any Unicode decimal digit, so full-width digits also get
            // through.
            if (!SendNote.isNumberic(e.Text))//检查是否为数据
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        ///  电话号码文本框键盘输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Phone_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Accepts digit text or exactly "-". For example, "5" and "-" pass, and "a" is
            // blocked.
            if (!SendNote.isNumberic(e.Text)&&!e.Text.Equals("-"))
            { e.Handled = true; }
            else
            { e.Handled = false; }
        }

        /// <summary>
        /// Returns false for null or empty text, and true only if every character passes
        /// char.IsDigit. For example, "123" gives true and "12a" gives false.
        /// </summary>
        public static bool isNumberic(string _string)
        {
            if (String.IsNullOrEmpty(_string))
            {
                return false;
            }
            foreach (char c in _string)
            {
                if (!char.IsDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// QQ文本框发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QQ_Changed(object sender, TextChangedEventArgs e)
        {
            // Cuts the text to 11 characters and moves the caret to the end. Setting Text raises
            // this handler again, but the length is 11 then, so it does not loop.
            if (this.qq.Text.Length > 11)
            {
                this.qq.Text = qq.Text.Substring(0, 11);
                this.qq.Focus();
                this.qq.Select(this.qq.Text.Length, 0);
            }
        }

        /// <summary>
        /// 电话号码文本框发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Phone_Changed(object sender, TextChangedEventArgs e)
        {
            if (this.phone.Text.Length > 13)
            {
                this.phone.Text = phone.Text.Substring(0, 13);
                this.phone.Focus();
                this.phone.Select(this.phone.Text.Length, 0);
            }

            // Runs on every change while the length is 13. "0755-12345678" passes with no message.
            // "1380013800012" has no "-", so the message shows. "07551-2345678" fails, because the
            // area code allows only 3 or 4 digits.
            if (phone.Text.Length == 13 )
            {
                if (!phone.Text.Contains("-") ||!IsTelephone(phone.Text))
                {
                    ClientMessage.ShowMessage(string.Format("您输入的电话号码格式有误,电话的格式为xxxx-xxxxxxxx: {0}","-1"));
                }
            }

        }

        /// <summary>
        ///  验证电话号码输入有效性
        /// </summary>
        /// <param name="str_telephone"></param>
        /// <returns></returns>
        public bool IsTelephone(string str_telephone)
        {//固定电话的正则表达式
            // The area code of 3 or 4 digits with its dash is optional, followed by 6 to 8 digits.
            // So "12345678" matches here, but Phone_Changed also requires a "-".
            return System.Text.RegularExpressions.Regex.IsMatch(str_telephone, @"^(\d{3,4}-)?\d{6,8}$");
        }
        /// <summary>
        /// 验证手机号码输入有效性
        /// </summary>
        /// <param name="str_handset"></param>
        /// <returns></returns>
        public bool IsHandset(string str_handset)
        {//手机号的正则表达式
            // Matches one or more "1", then one or more characters from the bracketed class, then
            // nine digits. There is no end anchor, so any text after that is not checked. For
            // example, "13812345678" matches.
            return System.Text.RegularExpressions.Regex.IsMatch(str_handset, @"^[1]+[3,5,4,7,9]+\d{9}");
        }
    }
}
