/*
 * Hosts the custom quote list: it creates its view model with a reference to itself and acts as
 * that model's IWindowView, opening modal dialogs on request. ShowWindows builds either a confirm
 * dialog or an add/edit dialog, records it in dicWindow under its ViewName and blocks until it
 * closes. HideWindows closes the window recorded for a ViewName, or else the window that hosts
 * this control. Keys pressed anywhere inside open the keyboard wizard, and a double-click on the
 * grid runs the view model's update command.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Common;
using CppBllWrapper;
using SELREREX.TradePeak.ViewModels.Common;
using System.Windows.Markup;
using System.Windows.Input;

namespace SELREREX.TradePeak.Views.Common
{
    /// <summary>
    /// CustomQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class CustomQuotes : BaseUserControl, IWindowView, IComponentConnector
    {
        /// <summary>
        /// Null whenever the DataContext is not a CustomQuotesViewModel, so callers below assume
        /// the constructor's assignment is still in place.
        /// </summary>
        public CustomQuotesViewModel ViewModel
        {
            get { return this.DataContext as CustomQuotesViewModel; }
        }

        /// <summary>
        /// Holds only the most recently shown window per ViewName, which lets HideWindows close the
        /// dialog that ShowWindows opened for that name.
        /// </summary>
        private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

        public CustomQuotes()
        {
            InitializeComponent();
            this.DataContext = new CustomQuotesViewModel(this);

            // A preview (tunneling) handler sees keys before child controls do, and the wizard
            // helper's return value decides whether the key is consumed.
            this.PreviewKeyDown += new KeyEventHandler(CustomQuotes_PreviewKeyDown);
            CqiDg.MouseDoubleClick += new MouseButtonEventHandler(CqiDg_MouseDoubleClick);
        }

        /// <summary>
        /// 激活指定键对应的右键菜单
        /// </summary>
        private void CustomQuotes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = ClientHelper.ShowKeyboardWizard(this, e.Key);
        }

        private void CqiDg_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Runs the update command with a null parameter, so the command acts on whatever the
            // view model treats as the current item.
            this.ViewModel.UpdateCustomQuoteItemCmd.Execute(null);
        }

        #region IWindowView 成员

        public bool? ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
        {
            bool? result = null;
            BaseWindow window = null;
            BaseUserControl uc = null;

            switch (viewName)
            {
                case ViewName.ConfirmDialog:
                    window = new ConfirmDialog()
                    {
                        Owner = Window.GetWindow(this),
                        ResizeMode = System.Windows.ResizeMode.NoResize,
                        ShowMaximizeButton = false,
                        ShowMinimizeButton = false,
                        Title = Properties.Resources.SystemPrompt,
                        Width = 400,
                        Height = 300,
                        Message = string.Format("{0}", outParameter)
                    };

                    // Replaces the earlier entry if one exists, so an earlier dialog of the same
                    // kind is forgotten and can no longer be closed through HideWindows.
                    if (dicWindow.ContainsKey(ViewName.ConfirmDialog))
                    {
                        dicWindow[ViewName.ConfirmDialog] = window;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.ConfirmDialog, window);
                    }
                    break;
                case ViewName.AddCustomQuotes:
                    // The parameters must arrive in this order: the item, the collection it
                    // belongs to, then a third value passed through unchanged; fewer than three
                    // entries or other types make these casts throw.
                    uc = new AddCustomQuotes((Models.CustomQuoteItem)parameters[0], (System.Collections.ObjectModel.ObservableCollection<Models.CustomQuoteItem>)parameters[1],parameters[2]);
                    window = ClientHelper.CreateBaseWindow(Parent, uc, 300, 150, true, false, true);

                    if (dicWindow.ContainsKey(ViewName.AddCustomQuotes))
                    {
                        dicWindow[ViewName.AddCustomQuotes] = window;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.AddCustomQuotes, window);
                    }

                    break;
            }

            // A ViewName not handled above leaves window null, so nothing is shown and null is
            // returned.
            if (window != null)
            {
                // ShowDialog blocks until the dialog closes and returns its DialogResult.
                result = window.ShowDialog();
            }

            return result;
        }

        public void HideWindows(ViewName viewName)
        {
            // Falls back to the window hosting this control, so an unrecorded ViewName closes this
            // view's own window.
            BaseWindow window = (BaseWindow)this.Parent;
            if (dicWindow.ContainsKey(viewName))
            {
                window=dicWindow[viewName];
            }
            window.Close();
        }

        #endregion

        public new void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the keyboard wizard exactly as if the A key had been pressed.
            ClientHelper.ShowKeyboardWizard(this, Key.A);
        }
    }
}
