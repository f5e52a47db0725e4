/*
 * Code-behind for a trade-mode settings panel that may sit inside a Popup. Its view model is
 * supplied through SetDataContext. When the hosting window closes, the view model saves the mode
 * conditions. Each of the four add buttons carries a ConditionCategory in its Tag and opens a
 * modal ConditionList for it. While that dialog is open the enclosing popup is pinned open. On a
 * true result the list taken from the dialog's view model is handed to AddSelectedCondList.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.Utility.Common;
using SELREREX.Utility.Controls;
using Button = System.Windows.Controls.Button;
using SELREREX.Utility;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TradeModeSetting.xaml 的交互逻辑
    /// </summary>
    public partial class TradeModeSetting : UserControl
    {
        public TradeModeSettingViewModel ViewModel
        {
            get
            {
                return this.DataContext as TradeModeSettingViewModel;
            }
        }

        public TradeModeSetting()
        {
            InitializeComponent();
            // Loaded can fire more than once; removing before adding keeps exactly one Closing
            // handler on the window.
            this.Loaded += (s, e) =>
                {
                    var window = Window.GetWindow(this);
                    if (window != null)
                    {
                        window.Closing -= TradeModeSettingViewModel_Closing;
                        window.Closing += TradeModeSettingViewModel_Closing;
                    }
                };
            btnAdd1.Click += BtnAdd_Click;
            btnAdd2.Click += BtnAdd_Click;
            btnAdd3.Click += BtnAdd_Click;
            btnAdd4.Click += BtnAdd_Click;
        }

        public void SetDataContext(TradeModeSettingViewModel viewModel)
        {
            this.DataContext = viewModel;
        }

        private void TradeModeSettingViewModel_Closing(object sender, CancelEventArgs e)
        {
            if (ViewModel != null)
            {
                //弹出框关闭的时候保存设置，并通知DLL
                ViewModel.SaveModeConditions();
            }
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Buttons with no Tag do nothing; a Tag must be a ConditionCategory for the cast to
            // succeed.
            if (sender == null || !(sender is FrameworkElement) || (sender as FrameworkElement).Tag == null)
            {
                return;
            }
            ConditionCategory type = (ConditionCategory)(sender as FrameworkElement).Tag;
            var conditionListView = new ConditionList(type);
            // A popup with StaysOpen false closes when it loses focus, so it is pinned while the
            // modal dialog is up.
            SetPopupStaysOpen(true);
            var win = ClientHelper.CreateBaseWindow(this, conditionListView, 560, 620, false, false, true);
            win.Topmost = true;
            // Copies the item collection into a new list before the dialog opens; the items are
            // the same objects the dialog works on.
            var sourceList = conditionListView.ViewModel.ConditionList.ToList();
            var res = win.ShowDialog();
            // res == true already excludes null.
            if (res == true && res != null)
            {
                ViewModel.AddSelectedCondList(sourceList, type);
            }
            // Restored after the dialog closes, whatever its result.
            SetPopupStaysOpen(false);
        }

        private void SetPopupStaysOpen(bool staysOpen)
        {
            Popup popup = null;
            // The popup is either the direct parent or the parent's parent; if neither is a Popup,
            // nothing is changed.
            if (Parent is Popup)
            {
                popup = Parent as Popup;
            }
            else
            {
                popup = ((FrameworkElement)Parent).Parent as Popup;
            }
            if (popup != null)
            {
                popup.StaysOpen = staysOpen;
            }
        }
    }
}
