/*
 * Hosts the add-custom-quote form as a dialog body and builds its AddCustomQuotesViewModel from
 * the constructor arguments. The view model's ClosingRequest event is turned into the hosting
 * window's DialogResult. Once the control has loaded, focus moves to the title box.
 */
namespace SELREREX.TradePeak.Views.Common
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using SELREREX.TradePeak.Models;
    using SELREREX.TradePeak.ViewModels;
    using SELREREX.TradePeak.ViewModels.Common;
    
    

    /// <summary>
    /// Interaction logic for AddCustomQuotes.xaml
    /// </summary>
    public partial class AddCustomQuotes : BaseUserControl
    {
        /// <summary>
        /// Subscribing to ClosingRequest before assigning DataContext means the handler is in place
        /// before any binding can reach the view model.
        /// </summary>
        public AddCustomQuotes(CustomQuoteItem  cqi, ObservableCollection<CustomQuoteItem> list, object isChanged)
        {
            this.InitializeComponent();

            this.Loaded += AddCustomQuotes_Loaded;
            var viewModel = new AddCustomQuotesViewModel(cqi, list, isChanged);
            viewModel.ClosingRequest += viewModel_ClosingRequest;
            this.DataContext = viewModel;
        }

        void AddCustomQuotes_Loaded(object sender, RoutedEventArgs e)
        {
            // Posting through the dispatcher delays focusing until after the current load pass, so
            // the title box is ready to take keyboard focus. Its whole text is then selected for
            // overtyping.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                txtTitle.Focus();
                txtTitle.SelectAll();
            }));
        }

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog and becomes that call's
        /// return value. When the control has no hosting window, the request is dropped.
        /// </summary>
        void viewModel_ClosingRequest(object sender, DialogEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
               window.DialogResult = e.DialogResult;
            }
        }

    }
}
