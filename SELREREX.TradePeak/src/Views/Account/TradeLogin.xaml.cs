/*
 * Trade-login view that serves as the IWindowView of its TradeLoginViewModel: the view model asks
 * it to open modal dialogs by ViewName and to close them again. ShowWindows builds the dialog,
 * records it in dicWindow under its ViewName and blocks in ShowDialog; HideWindows closes the
 * recorded dialog, or the window hosting this control when none is recorded. The constructor also
 * fills the channel chooser from the view model's trade channels.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Properties;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Account;
using SELREREX.TradePeak.Views.Common;

namespace SELREREX.TradePeak.Views.Account
{
    public partial class TradeLogin : BaseUserControl, IWindowView
    {
        public TradeLoginViewModel ViewModel
        {
            get
            {
                return this.DataContext as TradeLoginViewModel;
            }
        }
        /// <summary>
        /// Holds only the most recent window per ViewName; opening the same kind again replaces the
        /// entry, and entries are not removed when a window closes.
        /// </summary>
        Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();
        public TradeLogin()
        {
            InitializeComponent();
            this.DataContext = new TradeLoginViewModel(this);
            //将从易盛查询到的交易通道放到控件中
            if (ViewModel.TradeChannelList.Count > 0)
            {
                ObservableCollection<TradeChannelEntity> availChannels = new ObservableCollection<TradeChannelEntity>();
                // Starts at index 1, so the first entry of TradeChannelList is not added; with
                // three channels only entries 1 and 2 reach the chooser.
                for (int i = 1; i < ViewModel.TradeChannelList.Count; i++)
                {
                    availChannels.Add(ViewModel.TradeChannelList[i]);
                }

                ChooseTradeChannel.AddList(availChannels);
            }
        }

        public bool? ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
        {
            bool? ret = null;
            BaseWindow window = null;
            BaseUserControl ucView = null;
            switch (viewName)
            {
                case ViewName.ChangeTradePwd:
                    ucView = new ChangeTradePwd((TradeUserEntity)parameters[0]);
                    window = ClientHelper.CreateBaseWindow(this, ucView, 300, 200, true, false, true);
                    // The newest ChangeTradePwd window is recorded, and AddTradeUser works the
                    // same way.
                    dicWindow[ViewName.ChangeTradePwd] = window;
                    break;
                case ViewName.AddTradeUser:
                    window = new BaseWindow
                    {
                        Content = new AddTradeUser()
                    };
                    dicWindow[ViewName.AddTradeUser] = window;
                    break;
                case ViewName.ConfirmDialog:
                    // parameters[0] must be the operation name; the message is outParameter, then
                    // that name, then a question mark, e.g. "Confirm " and "logout" give "Confirm
                    // logout?".
                    string operateName = (string)parameters[0];
                    window = new ConfirmDialog
                    {
                        Owner = Window.GetWindow(this),
                        Title = SELREREX.TradePeak.Properties.Resources.SystemPrompt,
                        Message = string.Format("{0}" + operateName + "?", outParameter)
                    };
                    if (dicWindow.ContainsKey(ViewName.ConfirmDialog))
                    {
                        dicWindow[ViewName.ConfirmDialog] = window;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.ConfirmDialog, window);
                    }
                    break;
            }

            // ShowDialog blocks until the dialog closes and its result is returned; view names not
            // handled above leave window null and return null.
            if (window != null)
                ret = window.ShowDialog();

            return ret;
        }

        public void HideWindows(ViewName viewName)
        {
            Window window = Window.GetWindow(this);
            if (dicWindow.ContainsKey(viewName))
            {
                window = dicWindow[viewName];
            }

            if (window != null)
                window.Close();
        }

        public void ZoomWindow(bool isFull)
        {
        }

        private void Button_click_NewWindow(object sender, RoutedEventArgs e)
        {
            // MarginRate is shown modally in a BaseWindow created for this control.
            BaseWindow window = ClientHelper.CreateBaseWindow(this, new MarginRate(), true, false, true);
            window.ShowDialog();
        }

        private void commentBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void TextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null) return;
            // Selecting all text when a box becomes enabled lets the user overwrite its old value
            // just by typing.
            if (textBox.IsEnabled)
            {
                textBox.SelectAll();
            }
        }
    }
}
