/*
 * Runs the keyboard wizard: a text box for a typed key value and a list of matching items, backed
 * by a view model that is built from the calling control's DataContext. The key handler moves
 * focus between the text box and the list using two flags, and either Return or a double-click on
 * a single selected row sends the chosen code through the view model and closes the host window.
 * Each text change is passed to the view model with the caret kept at the end. InvokeInputKeyValue
 * lets an existing wizard be reused for a new calling control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using SELREREX.TradePeak.ViewModels.Common;
using SELREREX.TradePeak.ViewModels.Futures;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// KeyboardWizard.xaml 的交互逻辑
    /// </summary>
    public partial class KeyboardWizard : BaseUserControl, IComponentConnector
    {
        public KeyboardWizardViewModel ViewModel
        {
            get { return this.DataContext as KeyboardWizardViewModel; }
        }

        /// <summary>
        /// True while Up or Down should still move focus into the list; reset whenever focus
        /// returns to the text box.
        /// </summary>
        bool listFlag = true;

        /// <summary>
        /// True while a typing key should still pull focus back to the text box; the two flags are
        /// always set to opposite values.
        /// </summary>
        bool txtFlag = true;

        public KeyboardWizard(BaseUserControl uc, string KeyValue)
        {
            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(KeyboardWizard_Loaded);
            this.PreviewKeyDown += new KeyEventHandler(KeyboardWizard_PreviewKeyDown);

            keyvalue.TextChanged += new TextChangedEventHandler(KeyValue_Changed);
            listitem.PreviewMouseDoubleClick += new MouseButtonEventHandler(ContractPropertyListItem_DoubleClick);

            // The view model receives the calling control's DataContext as its sender, together
            // with the initial key text.
            this.DataContext = new KeyboardWizardViewModel(uc.DataContext, KeyValue);
        }

        private void KeyboardWizard_Loaded(object sender, RoutedEventArgs e)
        {
            keyvalue.Focus();
            keyvalue.ScrollToEnd();
        }

        private void KeyboardWizard_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (listFlag)
            {
 
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    keyvalue.ScrollToEnd();
                    listitem.Focus();
                    listFlag = false;
                    txtFlag = true;
                }
            }

            if (txtFlag)
            {
                // GetHashCode on an enum yields its underlying integer, so this tests two numeric
                // ranges of the Key enum, which per the note leave out Up, Down and Back.
                if ((34 <= e.Key.GetHashCode() && e.Key.GetHashCode() <= 69) || (74 <= e.Key.GetHashCode() && e.Key.GetHashCode() <= 83))//除了上、下、退格这3个按钮，其余表示文本框选中
                {
                    keyvalue.Focus();
                    keyvalue.ScrollToEnd();
                    txtFlag = false;
                    listFlag = true;
                }
            }

            switch (e.Key)
            {
                case Key.Return:
                    this.ViewModel.SendKeyboardCodeId();
                    this.Close();
                    // Marked handled so that Return goes no further once the wizard has closed.
                    e.Handled = true;
                    break;
                case Key.Back:
                    keyvalue.Focus();
                    keyvalue.ScrollToEnd();
                    txtFlag = false;
                    listFlag = true;
                    break;
            }
        }

        /// <summary>
        /// Also reached from InvokeInputKeyValue with both arguments null, which is harmless
        /// because neither is read.
        /// </summary>
        void KeyValue_Changed(object sender, TextChangedEventArgs e)
        {
            if (this.ViewModel == null) return;

            this.ViewModel.KeyValueChanged(keyvalue.Text);
            // Puts the caret back at the end after the view model reacts to the new text.
            keyvalue.Select(keyvalue.Text.Length, 0);
        }

        /// <summary>
        /// listBox双击行
        /// </summary>
        private void ContractPropertyListItem_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBox source = sender as ListBox;
            if (source == null) return;

            // Acts only when exactly one row is selected.
            if (source.SelectedItems != null && source.SelectedItems.Count == 1)
            {
                this.ViewModel.SendKeyboardCodeId();
                this.Close();
            }
        }

        /// <summary>
        /// 关闭当前键盘精灵窗口
        /// </summary>
        private void Close()
        {
            // Closes the whole window hosting the wizard, not just this control.
            Window parentWindow = Window.GetWindow(this);
            if (parentWindow != null)
            {
                parentWindow.Close();
            }
        }

        public void InvokeInputKeyValue(BaseUserControl uc)
        {
            keyvalue.Focus();
            keyvalue.ScrollToEnd();
            //强制输入反馈，引起商品代码搜索（数据源加载会延迟，需要放到UI线程调度，否则_intSource.count为0时，无法正常显示）
            Application.Current.Dispatcher.BeginInvoke(new Action<object, TextChangedEventArgs>(KeyValue_Changed), (object)null,(TextChangedEventArgs) null);
            this.ViewModel.SetSender(uc.DataContext);
        }
    }
}
