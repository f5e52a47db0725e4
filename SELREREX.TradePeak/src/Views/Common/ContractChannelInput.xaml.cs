/*
 * Provides a type-ahead picker for trade channels: a text box drawn over a combo box. Typed text
 * filters a private list of TradeChannelEntity items by broker name, or by the per-character
 * initials that BLL_GetEnSpell derives from that name. Keystrokes pass through
 * textBox_TextChanged, either straight into TextChanged or, when DelayTime is positive, through a
 * timer whose callback marshals back to the dispatcher. Picking a row copies its name into the
 * text box and sets CurrentTradeChannel on the TradeLoginViewModel data context. The insertText
 * flag makes the next text change after a programmatic write skip filtering.
 */
namespace SELREREX.TradePeak.Views.Common
{
    using System.Collections.ObjectModel;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using SELREREX.TradePeak.Entity;
    using SELREREX.TradePeak.ViewModels.Account;

    /// <summary>
    /// Interaction logic for ContractChannelInput.xaml
    /// </summary>
    public partial class ContractChannelInput : Canvas
    {

        public TradeLoginViewModel ViewModel
        {
            get { return this.DataContext as TradeLoginViewModel; }
        }

        /// <summary>
        /// Turns broker names into strings that typed text can be matched against.
        /// </summary>
        public class BLL_GetEnSpell
        {
            /// <summary>
            /// 不是汉字,返回原值
            /// </summary>
            /// <param name="strText"></param>
            /// <returns></returns>
            public string GetChineseCharacter(string strText)
            {
                // Rebuilds the string from its one-character substrings, so the result equals the
                // input. A null argument throws.
                int len = strText.Length;
                string myStr = "";
                for (int i = 0; i < len; i++)
                {
                    myStr += strText.Substring(i, 1);
                }
                return myStr;
            }

            /// <summary>
            /// 汉字首字母
            /// </summary>
            /// <param name="strText"></param>
            /// <returns></returns>
            public string GetChineseSpell(string strText)
            {
                // The output holds one entry per input character: a lowercase letter, "*", or the
                // character itself.
                int len = strText.Length;
                string myStr = "";
                for (int i = 0; i < len; i++)
                {
                    myStr += getSpell(strText.Substring(i, 1));
                }
                return myStr;
            }
            private string getSpell(string cnChar)
            {
                // The character is encoded with the system default encoding. Only results of two
                // or more bytes are looked up; anything shorter is returned unchanged.
                byte[] arrCN = System.Text.Encoding.Default.GetBytes(cnChar);
                if (arrCN.Length > 1)
                {
                    int area = (short)arrCN[0];
                    int pos = (short)arrCN[1];
                    // The first byte is the high half and the second the low half. For example,
                    // bytes 200 and 10 give (200 << 8) + 10 = 51210.
                    int code = (area << 8) + pos;
                    int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                    // Entry i covers the half-open range from areacode[i] up to the next entry,
                    // and the last one ends at 55290. So 51210 lands in [50906, 51387), giving i =
                    // 16, and 97 + 16 yields "q". Equal neighbouring entries form empty ranges, so
                    // those indexes never match. A code outside every range falls through to "*".
                    for (int i = 0; i < 26; i++)
                    {
                        int max = 55290;
                        if (i != 25) max = areacode[i + 1];
                        if (areacode[i] <= code && code < max)
                        {
                            byte[] result = new byte[1];
                            result[0] = (byte)(97 + i);
                            System.Text.ASCIIEncoding assii = new System.Text.ASCIIEncoding();
                            return  assii.GetString(result);
                        }
                    }
                    return "*";
                }
                else return cnChar;
            }
        }
        BLL_GetEnSpell en = new BLL_GetEnSpell();
        // Controls
        VisualCollection controls;
        TextBox textBox;
        ComboBox comboBox;
        ObservableCollection<TradeChannelEntity> autoCompletionList;
       
        /// <summary>
        /// A System.Timers.Timer, so Elapsed runs off the UI thread.
        /// </summary>
        Timer keypressTimer;
        /// <summary>
        /// When set, the next text change or empty-box focus is consumed without filtering.
        /// </summary>
        bool insertText;
        /// <summary>
        /// Zero (the default) filters on every keystroke; a positive value is the debounce delay in
        /// milliseconds.
        /// </summary>
        int delayTime;
        /// <summary>
        /// Minimum text length before the list is filtered. Shorter text lists every entry.
        /// </summary>
        int searchThreshold;

        private delegate void TextChangedCallback();

        public ContractChannelInput()
        {
            // The VisualCollection is parented to this control so that the two controls added to
            // it join its visual tree.
            controls = new VisualCollection(this);
            InitializeComponent();
            
            autoCompletionList = new ObservableCollection<TradeChannelEntity>();
            searchThreshold = 1;
            keypressTimer = new Timer();
            keypressTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);

            //// ComboBox
            comboBox = new ComboBox();
            comboBox.IsSynchronizedWithCurrentItem = true;
            comboBox.IsTabStop = false;
            comboBox.SelectionChanged += new SelectionChangedEventHandler(comboBox_SelectionChanged);

            // TextBox
            textBox = new TextBox();
            textBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);                 
            textBox.VerticalContentAlignment = VerticalAlignment.Center;
            textBox.PreviewKeyDown += KeyboardWizard_PreviewKeyDown;
            textBox.GotFocus += textBox_GotFocus;
            
            // The text box is added last, so it renders above the combo box and both share the
            // same area.
            controls.Add(comboBox);
            controls.Add(textBox);

            // FindResource throws if "ComboBoxStyle1" is not reachable from this control.
            Style style = (Style)this.FindResource("ComboBoxStyle1");
            comboBox.Style = style;
        }

        public string Text
        {
            get { return textBox.Text; }
            // The flag stops this programmatic write from reopening the drop-down.
            set { insertText = true; textBox.Text = value; }
        }

        public int DelayTime
        {
            get { return delayTime; }
            set { delayTime = value; }
        }

        public int Threshold
        {
            get { return searchThreshold; }
            set { searchThreshold = value; }
        }

        public void AddItem(TradeChannelEntity entry)
        {
            autoCompletionList.Add(entry);
        }

        /// <summary>
        /// Entries are copied into the control's own collection, so later changes to the caller's
        /// collection are not seen.
        /// </summary>
        public void AddList(ObservableCollection<TradeChannelEntity> tradeChannelList)
        {
            autoCompletionList.Clear();
            foreach (TradeChannelEntity entry in tradeChannelList)
            {
                autoCompletionList.Add(entry);
            }
        }

        /// <summary>
        /// Items are always ComboBoxItem instances built in TextChanged, which makes the cast hold.
        /// The text write is suppressed by insertText. The first entry whose broker equals the text
        /// becomes CurrentTradeChannel, which needs a TradeLoginViewModel data context. Focus then
        /// returns to the text box with the caret at the end.
        /// </summary>
        void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBox.SelectedItem != null)
            {
                insertText = true;
                ComboBoxItem item = (ComboBoxItem)comboBox.SelectedItem;
                textBox.Text = item.Content.ToString();
                foreach (TradeChannelEntity entry in autoCompletionList)
                {
                    if (entry.TradeChannel.borker.Equals(textBox.Text))
                    {
                        ViewModel.CurrentTradeChannel =  entry;
                        break;
                    }
                }
                textBox.Focus();
                textBox.ScrollToEnd();
                textBox.Select(textBox.Text.Length, 0);
            }
        }

        /// <summary>
        /// Rebuilds the drop-down from scratch each time. At or above the threshold, an entry
        /// matches when its lowercased initials contain the text as typed or lowercased, or its raw
        /// name contains the text. Typing "ZS" therefore matches initials "zs". The drop-down opens
        /// only if something matched. Any exception is swallowed, leaving the items as they stood.
        /// </summary>
        private void TextChanged()
        {
            try
            {
                comboBox.Items.Clear();
                if (textBox.Text.Length >= searchThreshold)
                {
                    foreach (TradeChannelEntity entry in autoCompletionList)
                    {
                        string strCountryJZM = en.GetChineseSpell(entry.TradeChannel.borker).ToLower();
                        string strCountry = en.GetChineseCharacter(entry.TradeChannel.borker);
                        if (strCountryJZM.Contains(textBox.Text) || strCountryJZM.Contains(textBox.Text.ToLower()) || strCountry.Contains(textBox.Text))
                        {
                            ComboBoxItem item = new ComboBoxItem();
                            item.Content = entry.TradeChannel.borker.ToString();
                            comboBox.Items.Add(item);
                        }
                    }
                    comboBox.IsDropDownOpen = comboBox.HasItems;
                }
                else
                {
                    foreach (TradeChannelEntity entry in autoCompletionList)
                    {
                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = entry.TradeChannel.borker.ToString();
                        comboBox.Items.Add(item);
                    }
                    comboBox.IsDropDownOpen = comboBox.HasItems;
                }
            }
            catch { }
           

        }

        /// <summary>
        /// Stopping first makes one arming fire once despite AutoReset. BeginInvoke moves the
        /// filtering onto the UI thread that owns the controls.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            keypressTimer.Stop();
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new TextChangedCallback(TextChanged));
        }

        void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing an empty box shows the full list, because length 0 is below the default
            // threshold of 1.
            if (textBox.Text.Length == 0)
            {
                if (insertText) { insertText = false; return; }
                if (delayTime > 0)
                {
                    keypressTimer.Interval = 2;
                    keypressTimer.Start();
                }
                else
                {
                    TextChanged();
                }
            }
        }

        void KeyboardWizard_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down move focus into the combo box so that the arrow keys walk its items. The
            // key is not marked handled.
            if ((e.Key == Key.Down || e.Key == Key.Up))
            {
                comboBox.Focus();
            }
        }

        void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (insertText) { insertText = false; return; }

            // Every keystroke re-arms the timer, so filtering waits until typing pauses for
            // delayTime.
            if (delayTime > 0)
            {
                keypressTimer.Interval = delayTime;
                keypressTimer.Start();
            }
            else
            {
                TextChanged();
            }
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // Both controls get the full rectangle, so the text box exactly covers the combo box.
            textBox.Arrange(new Rect(arrangeSize));
            comboBox.Arrange(new Rect(arrangeSize));

            return base.ArrangeOverride(arrangeSize);
        }

        protected override Visual GetVisualChild(int index)
        {
            return controls[index];
        }

        protected override int VisualChildrenCount
        {
            get { return controls.Count; }
        }

    }
}
