/*
 * Code-behind for a futures position wizard control. A top menu chooses long, short, batch or
 * conditional ordering, and the handlers here open popups and switch panel visibility while
 * writing those choices into a PositionWizardViewModel. That view model is created in the
 * constructor and held as DataContext. Closing goes through HiddenAllPanels, which first resets
 * the view model's side, cover action, price type and ratio. The increase and reduce text boxes
 * and their radio buttons all write one shared IRRatio. As an IWindowView, ShowWindows opens a
 * modal adjust confirmation, and HideWindows closes it or the panels.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.Utility.Common;
using System.Windows.Controls.Primitives;

namespace SELREREX.TradePeak.Views.Futures
{
    public partial class PositionWizzard : UserControl, IWindowView, IUserControl
    {
        /// <summary>
        /// ToolTip object taken from controlSend. Its content is replaced on every hover of
        /// btnSend, and it is hidden again when the mouse leaves.
        /// </summary>
        private ToolTip Tip;

        /// <summary>
        /// The adjust confirmation that is open, closed again by HideWindows after sending.
        /// </summary>
        private Window confirmWindow;

        /// <summary>
        /// Yields null whenever DataContext is not a PositionWizardViewModel. Only
        /// btnSend_MouseEnter checks for that; the other handlers dereference it directly.
        /// </summary>
        public PositionWizardViewModel ViewModel
        {
            get { return this.DataContext as PositionWizardViewModel;}
        }

        public PositionWizzard()
        {
            InitializeComponent();
            // DataContext must be set before AttachEvent, because the Loaded and hover handlers
            // read ViewModel. The control passes itself to the view model.
            this.DataContext = new PositionWizardViewModel(this);
            // Runs after InitializeComponent, since controlSend exists only once the XAML has been
            // loaded.
            Tip = controlSend.ToolTip as ToolTip;
            AttachEvent();
        }

        #region 控件事件
        /// <summary>
        /// 一些需要事件绑定的操作
        /// </summary>
        private void AttachEvent()
        {
            Loaded += PositionWizzard_Loaded;
            btnSend.MouseEnter += btnSend_MouseEnter;
            btnSend.MouseLeave += btnSend_MouseLeave;
        }

        private void PositionWizzard_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts with every panel collapsed, both popups closed and the view model at its
            // defaults.
            HiddenAllPanels();
            // Stored so Menu_MouseLeftButtonUp can reapply the same opacity to the menu's sub
            // content.
            ViewModel.MenuOpacity = SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.GetRightButtonPoPanelOpacity();
        }

        private void btnSend_MouseLeave(object sender, MouseEventArgs e)
        {
            Tip.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// 快捷下单发单按钮鼠标事件
        /// </summary>
        private void btnSend_MouseEnter(object sender, MouseEventArgs e)
        {
            if (ViewModel == null) return;
            // The prompt command runs first, with no parameter, and then a new tooltip control is
            // built on each hover.
            ViewModel.PromptPositionSendCmd.Execute(null);
            UserControl content = null;
            // UseTriggerPo is set only by the conditional captions in TopMenuItem_Click, so plain
            // long or short ordering gets PositionTooltip.
            if (ViewModel.UseTriggerPo)
            {
                content = new TriggerPlaceOrderToolTip();
            }
            else
            {
                content = new PositionTooltip();
            }
            Tip.Content = content;
            Tip.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// 下单头菜单
        /// </summary>
        private void TopMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string itemStr = string.Empty;
            var item = sender as DependencyObject;

            if (item != null)
            {
                // The caption is the text of the first TextBlock in the clicked item's visual
                // tree. The cases below must match that text exactly, and an item with no
                // TextBlock leaves an empty string that falls to default.
                var tt = ControlHelper.FindVisualFirstChild<TextBlock>(item);
                if (tt != null){
                    itemStr = tt.Text;
                }
            }
            // Reset before the switch so that only the two conditional captions turn trigger mode
            // back on.
            ViewModel.UseTriggerPo = false;
            // popupOrder is opened at the clicked item first; the batch case moves it to OptMenu,
            // and the default case closes it again.
            ShowPopupPanel(popupOrder, sender);
            switch (itemStr)
            {
                case "批量下单":
                    ShowOptMenPanel(true);
                    ShowPopupPanel(popupOrder, OptMenu);
                    ViewModel.IsLongCheck = true;
                    ShowTriggerPanel(false);
                    ShowPanelAdjust(true);
                    ShowPopupPanel(panelQuickPoSend, panelAdjust);
                    break;
                case "多头":
                    ViewModel.IsLongCheck = true;
                    ShowTriggerPanel(false);
                    ShowPanelAdjust(true);
                    ShowPopupPanel(panelQuickPoSend, panelAdjust);
                    break;
                case "空头":
                    ViewModel.IsLongCheck = false;
                    ShowTriggerPanel(false);
                    ShowPanelAdjust(true);
                    ShowPopupPanel(panelQuickPoSend, panelAdjust);
                    break;
                case "多头条件单":
                    ViewModel.IsLongCheck = true;
                    ViewModel.UseTriggerPo = true;
                    ShowTriggerPanel(true);
                    ShowPanelAdjust(false);
                    // For conditional orders the price type panel stays hidden. Elsewhere it
                    // appears only after a ratio box gains focus or an increase or reduce button
                    // is clicked.
                    ShowPanelPriceType(false);
                    ShowPopupPanel(panelQuickPoSend, panelTrigger);
                    break;
                case "空头条件单":
                    ViewModel.IsLongCheck = false;
                    ViewModel.UseTriggerPo = true;
                    ShowTriggerPanel(true);
                    ShowPanelAdjust(false);
                    ShowPanelPriceType(false);
                    ShowPopupPanel(panelQuickPoSend, panelTrigger);
                    break;
                default:
                    // An unrecognised caption resets the view model and closes everything,
                    // including the popupOrder opened just above.
                    HiddenAllPanels();
                    break;
            }
        }

        /// <summary>
        /// 菜单点击时隐藏面板
        /// </summary>
        private void Menu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HiddenAllPanels();
            ClientHelper.SetMenuAllSubContentOpacity(sender as Menu, ViewModel.MenuOpacity);
        }


        /// <summary>
        /// 隐藏所有面板
        /// </summary>
        private void HiddenAllPanels()
        {
            // Called first, so hiding panels also discards the user's choices: long side, Cover
            // action, opponent price with its matching display name, and ratio 0.
            InitData();
            ShowOptMenPanel(false);
            ShowPanelAdjust(false);
            ShowPanelPriceType(false);
            ShowTriggerPanel(false);
            if (panelQuickPoSend.IsOpen) panelQuickPoSend.IsOpen = false;
            if (popupOrder.IsOpen) popupOrder.IsOpen = false;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitData()
        {
            ViewModel.IsLongCheck = true;
            ViewModel.CoverAction = PositionWizardViewModel.CoverType.Cover;
            ViewModel.PriceType = PlaceOrderPriceType.OpponentPrice;
            ViewModel.PriceTypeName = "对手价";
            ViewModel.IRRatio = 0f;
        }

        /// <summary>
        /// 显示弹出面板
        /// </summary>
        private void ShowPopupPanel(System.Windows.Controls.Primitives.Popup popup, object sender)
        {
            // A sender that is not a UIElement keeps the popup's previous PlacementTarget.
            if (sender  is UIElement)
            {
                popup.PlacementTarget = sender as UIElement;
            }
            // Cycling IsOpen leaves the popup open in every case. Closing and reopening makes it
            // place itself again against a target that was just changed, even if it was already
            // open.
            popup.IsOpen = true;
            popup.IsOpen = false;
            popup.IsOpen = true;
        }

        /// <summary>
        /// 批量下单菜单
        /// </summary>
        private void ShowOptMenPanel(bool val)
        {
           OptMenu.Visibility  = val ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 加减仓调整面板
        /// </summary>
        private void ShowPanelAdjust(bool val)
        {
            panelAdjust.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 条件单
        /// </summary>
        private void ShowTriggerPanel(bool val)
        {
            panelTrigger.Visibility = val ? Visibility.Visible : Visibility.Collapsed; ;
        }

        /// <summary>
        /// 下单价格类型
        /// </summary>
        private void ShowPanelPriceType(bool val)
        {
            panelPriceType.Visibility = val ? Visibility.Visible : Visibility.Collapsed; ;
        }
        #endregion


        #region IWindowView实现成员
        public void HideWindows(ViewName viewName)
        {
            switch (viewName)
            {
                case ViewName.None:
                    // ViewName.None hides the panels.
                    HiddenAllPanels(); break;
                case ViewName.ConfirmAdjustPosition:
                    // confirmWindow is set only by ShowWindows, so before any confirmation has
                    // been shown this case does nothing.
                    if (confirmWindow != null)
                    {
                        confirmWindow.Close();
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        private void txtIR_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing either ratio box reveals the price type choice.
            ShowPanelPriceType(true);
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                float ratio = 0f;
                // Focusing a box also checks its radio button and loads that box's current text
                // into IRRatio. Text that fails to parse gives 0, because TryParse outputs 0 on
                // failure.
                switch (tb.Name)
                {
                    case "txtIncrease":
                        btnIncrease.IsChecked = true;
                        float.TryParse(txtIncrease.Text, out ratio);
                        ViewModel.IRRatio = ratio;
                        break;
                    case "txtReduce":
                        btnReduce.IsChecked = true;
                        float.TryParse(txtReduce.Text, out ratio);
                        ViewModel.IRRatio = ratio;
                        break;
                    default: break;
                }
                
            }
        }

        private void btnNCover_Click(object sender, RoutedEventArgs e)
        {
            ShowPanelPriceType(true);
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                // Clicking a radio button moves focus to its text box and selects the text. That
                // focus fires txtIR_GotFocus, which reads the box into IRRatio.
                switch (rb.Name)
                {
                    case "btnIncrease":
                        txtIncrease.Focus();
                        txtIncrease.SelectAll();
                        break;
                    case "btnReduce":
                        txtReduce.Focus();
                        txtReduce.SelectAll();
                        break;
                    default:break;
                }

            }
        }

        private void btnPriceType_Click(object sender, RoutedEventArgs e)
        {           
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                // Only the displayed name changes here; InitData sets it back to opponent price
                // whenever panels are hidden.
                switch (rb.Name)
                {
                    case "btnOpponentPrice":
                        ViewModel.PriceTypeName = "对手价";
                        break;
                    case "btnMarketPrice":
                        ViewModel.PriceTypeName = "市场价";
                        break;
                    default: break;
                }

            }
        }

        private void btnTrigger_Click(object sender, RoutedEventArgs e)
        {
            ShowTriggerPoTypeInput();
        }

        #region 加减价事件
        /// <summary>
        /// Both boxes feed the same IRRatio, so whichever box was edited last decides the value.
        /// Typing "5" in txtIncrease after "3" in txtReduce leaves 5.
        /// </summary>
        private void txtIR_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetRatio(txtIncrease.Text, true);
        }

        private void txtReduce_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetRatio(txtReduce.Text, false);
        }

        private void SetRatio(string ratioString, bool isInCreate)
        {
            float ratio;
            // The parse follows the current culture, so "2.5" reads as 2.5 only where the period
            // is the decimal separator.
            float.TryParse(string.Format("{0}", ratioString), out ratio);
            // Zero or unparsable text clears IRRatio. The view model keeps the typed percentage;
            // its own SetRatio turns it into a signed fraction for the chosen action.
            ViewModel.IRRatio = ratio;
        }
        #endregion 

        #region 触发条件单
        private void ShowTriggerPoTypeInput()
        {
            System.Collections.Generic.Dictionary<PositionWizardViewModel.TriggerPoType, UIElement> dicInput = new System.Collections.Generic.Dictionary<PositionWizardViewModel.TriggerPoType, UIElement>
            {
                { PositionWizardViewModel.TriggerPoType.价格触发, inputCFJ },
                { PositionWizardViewModel.TriggerPoType.跟踪止盈, inputZY },
            };
            // Exactly one input is shown when SelectedTriggerPoType matches a key; any other value
            // hides both. Hidden, unlike Collapsed, keeps the layout space reserved.
            foreach (var item in dicInput.Keys)
            {
                if (item == ViewModel.SelectedTriggerPoType)
                {
                    dicInput[item].Visibility = Visibility.Visible;
                }
                else
                {
                    dicInput[item].Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion

        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            // Only the adjust confirmation opens, with parameters[0], the view model, as its
            // DataContext; any other view name reports false.
            if (viewName != ViewName.ConfirmAdjustPosition || parameters == null || parameters.Length == 0)
            {
                return false;
            }
            // The window is kept in confirmWindow so that HideWindows with ConfirmAdjustPosition
            // can close it while it is open.
            confirmWindow = ClientHelper.CreateBaseWindow(this, new ConfirmAdjustPosition() { DataContext = parameters[0] }, true, false, true);
            // ShowDialog blocks until the window closes and returns its DialogResult, which may be
            // null.
            return confirmWindow.ShowDialog();
        }

        /// <summary>
        /// Zoom requests leave this control unchanged; the method does nothing.
        /// </summary>
        public void ZoomWindow(bool isFull)
        {
        }
    }
}
