/*
 * Code-behind for a futures order-entry wizard. A row of menu buttons opens a cascade of panels
 * and popups for direction, order rule, price type, account and price input, each popup anchored
 * to the element that was clicked. The control creates its own PlaceOrderWizardViewModel and
 * passes itself in as the IWindowView. The view model then calls back through ShowWindows and
 * HideWindows to show send tooltips, modal confirmation and account dialogs, or to reset the
 * panels. Two fields carry state between calls: btnQuickPo is found once on Loaded, and
 * confirmWindow holds the dialog that HideWindows later closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using CppBllWrapper.FutureBiz;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// PlaceOrderWizard.xaml 的交互逻辑
    /// </summary>
    public partial class PlaceOrderWizard : BaseUserControl, IWindowView
    {
        /// <summary>
        /// Set only in InitMenuStatus, and only when a menu container's first visible button is
        /// labelled "即时下单". While it is null, ShowPopupPanel leaves popupQuickPo's PlacementTarget
        /// unchanged, because a null sender fails the UIElement test.
        /// </summary>
        private UIElement btnQuickPo;

        /// <summary>
        /// The order confirmation that is open, closed again by HideWindows after sending.
        /// </summary>
        private Window confirmWindow;

        /// <summary>
        /// Yields null if the DataContext has been replaced by another type, which is why several
        /// callers check it first.
        /// </summary>
        public PlaceOrderWizardViewModel ViewModel
        {
            get { return this.DataContext as PlaceOrderWizardViewModel; }
        }

        public PlaceOrderWizard()
        {
            InitializeComponent();

            // The view model receives this control so that it can drive the dialogs and panels
            // through the IWindowView members below.
            this.DataContext = new PlaceOrderWizardViewModel(this);
            // Menu setup waits for Loaded because ItemContainerGenerator.ContainerFromItem returns
            // null until the item containers have been generated.
            this.Loaded += PlaceOrderWizard_Loaded;
        }

        private void PlaceOrderWizard_Loaded(object sender, RoutedEventArgs e)
        {
            // The default buttons are located before the panels are hidden and the menu is shown,
            // so btnQuickPo is ready before any click arrives.
            InitMenuStatus();

            HiddenAllPanels();
            panelMenu.Visibility = Visibility.Visible; // 设置主菜单可见

            if (ViewModel != null)
            {
                ViewModel.LoadSettings();
            }

        }

        private void Menu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Any click on the menu closes every open panel and popup before the submenu opacity
            // is applied.
            HiddenAllPanels();
            // 初始化菜单显示项（修改菜单的Opacity值，实现弹出菜单的背景色为设置值。设计成弹出菜单的背景是窗口背景色的形式。）
            ClientHelper.SetMenuAllSubContentOpacity(sender as Menu, ViewModel.MenuOpacity);
        }

        private void TopMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The action is chosen by the literal text of the first TextBlock inside the clicked
            // element. A sender that has no TextBlock, or a label that matches neither case, does
            // nothing.
            string ownerTitle = string.Empty;
            DependencyObject owner = sender as DependencyObject;
            if (owner != null)
            {
                var titleBlock = ControlHelper.FindVisualFirstChild<TextBlock>(owner);
                if (titleBlock != null)
                {
                    ownerTitle = titleBlock.Text;
                }
            }
            switch (ownerTitle)
            {
                case "即时下单":
                    ClickQuickPoMenu();
                    break;
                case "触发单":
                    // A trigger order starts from the same quick-order panels; the trigger popup
                    // is then opened or closed on top of them.
                    ClickQuickPoMenu();

                    var trigger = sender as ToggleButton;
                    if (trigger != null)
                    {
                        var check = trigger.IsChecked;
                        // A null IsChecked on the toggle counts as unchecked, both here and when
                        // IsTriggerPo is set below.
                        if (check ?? false)
                        {
                            // The trigger-type popup is anchored to the direction panel, not to
                            // the clicked toggle.
                            ShowPopupPanel(popupTriggerPo, panelDirect);
                            ShowPanel(panelTriggerPoType, sender);
                        }
                        else
                        {
                            HiddenPopupPanel(popupTriggerPo);
                            HiddenPanel(panelTriggerPoType);
                        }
                        ViewModel.IsTriggerPo = check ?? false;
                    }
                    break;
                default:
                    break;
            }
        }

        //菜单按钮事件
        private void ClickQuickPoMenu()
        {
            // The quick-order popup is anchored to btnQuickPo, and the send popup is anchored to
            // the buy/sell button btnPsType.
            ShowPopupPanel(popupQuickPo, btnQuickPo);
            ShowPanel(panelDirect, btnQuickPo);

            //即时下单面板
            ShowPopupPanel(panelQuickPoSend, btnPsType);

            // The send button is wider when the direction panel is showing: Visible gives 185,
            // anything else gives 105.
            btnSend.Width = panelPsType.Visibility == Visibility.Visible ? 185 : 105;
        }

        //买卖事件
        private void PanelPsType_Click(object sender, RoutedEventArgs e)
        {
            // The send popup is re-anchored to the clicked direction button, then colours and
            // labels are refreshed for the chosen direction.
            ShowPanel(panelPsType, sender);
            ShowPopupPanel(panelQuickPoSend, sender);

            SetUIByPoDirect();
        }

        //委托规则
        private void PanelPoType_Click(object sender, RoutedEventArgs e)
        {
            ShowPanel(panelPoType, sender);
            // The rule-value popup is always anchored to btnPoType, whichever element raised the
            // click.
            ShowPoRuleType(btnPoType);
        }

        //价格类型
        private void PanelPriceType_Click(object sender, RoutedEventArgs e)
        {
            // 刷新类型的按钮的Enabled属性
            ViewModel.RaiseMutipleEnabled();

            ShowPanel(panelPriceType, sender);
            ShowPoRuleType(btnPoType);
            ShowPoPrice(btnPriceType);
        }

        //账户
        private void PanelAcc_Click(object sender, RoutedEventArgs e)
        {
            // Account data is prepared before the account panel is shown. The offset popup is then
            // anchored to that panel.
            ViewModel.InitTradeAccDefMultipleData(true);

            ShowPanel(panelAcc, sender);
            ShowPopupPanel(panelOffset, panelAcc);
            ShowPoPrice(btnPriceType);
        }

        //触发价格单选
        private void TriggerPoType_Click(object sender, RoutedEventArgs e)
        {
            ShowTriggerPoTypeInput();
        }

        //触发价格
        private void ShowTriggerPoTypeInput()
        {
            // Each trigger type maps to its own input control. Only the input whose key equals
            // SelectedTriggerPoType is shown; if the selection matches none of the five keys, all
            // five stay collapsed.
            var controlDict = new Dictionary<PlaceOrderWizardViewModel.TriggerPoType, UIElement>
            {
                {PlaceOrderWizardViewModel.TriggerPoType.触发价, inputCFJ},         //inputCFJ
                {PlaceOrderWizardViewModel.TriggerPoType.最新价加N, inputJNT},
                {PlaceOrderWizardViewModel.TriggerPoType.最新价超N, inputCNT},
                {PlaceOrderWizardViewModel.TriggerPoType.最高价加N, inputZGJ},
                {PlaceOrderWizardViewModel.TriggerPoType.最低价加N, inputZDiJ},
            };

            foreach (var key in controlDict.Keys)
            {
                if (key == ViewModel.SelectedTriggerPoType)
                {
                    controlDict[key].Visibility = Visibility.Visible;
                }
                else
                {
                    controlDict[key].Visibility = Visibility.Collapsed;
                }
            }
        }

        private void PanelMode1_Click(object sender, RoutedEventArgs e)
        {
        }


        private void InitMenuStatus()
        {
            // For each menu item, the first visible ButtonBase in its container's visual tree is
            // taken as that item's default button. Items whose container has not been generated
            // are skipped.
            foreach (var item in icMenu.Items)
            {
                var dependency = icMenu.ItemContainerGenerator.ContainerFromItem(item) as DependencyObject;

                if (dependency != null)
                {

                    ButtonBase defaultMenuItem = null;
                    var menuItems = ControlHelper.FindVisualChildren<ButtonBase>(dependency);
                    foreach (var menuItem in menuItems)
                    {
                        if (menuItem.Visibility == Visibility.Visible)
                        {
                            defaultMenuItem = menuItem;
                            break;
                        }
                    }
                    if (defaultMenuItem != null) // 寻找默认的菜单项
                    {
                        var textBlock = ControlHelper.FindVisualFirstChild<TextBlock>(defaultMenuItem);
                        if (textBlock != null)
                        {
                            switch (textBlock.Text)
                            {
                                case "即时下单":
                                    btnQuickPo = defaultMenuItem;
                                    break;
                                case "触发单":
                                    ((ToggleButton)defaultMenuItem).IsChecked = false;
                                    if (ViewModel != null)
                                    {
                                        ViewModel.IsTriggerPo = false;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }


        #region 方法
        //隐藏所有模块
        #region 面板隐藏切换

        private void HiddenAllPanels()
        {
            // Panels are collapsed first, then every popup that is open is closed. This returns
            // the wizard to its initial state.
            panelDirect.Visibility = Visibility.Collapsed;
            panelPsType.Visibility = Visibility.Collapsed;
            panelPoType.Visibility = Visibility.Collapsed;
            panelPriceType.Visibility = Visibility.Collapsed;
            panelAcc.Visibility = Visibility.Collapsed;
            panelQuickPoSend.Visibility = Visibility.Collapsed;
            panelPoRuleValue.Visibility = Visibility.Collapsed;
            panelPoPriceInput.Visibility = Visibility.Collapsed;
            panelPoPrice.Visibility = Visibility.Collapsed;
            
            if (panelQuickPoSend.IsOpen)
                {
                    panelQuickPoSend.IsOpen = false;
                }
                if (panelPoRuleValue.IsOpen)
                {
                    panelPoRuleValue.IsOpen = false;
                }
                if (panelPoPriceInput.IsOpen)
                {
                    panelPoPriceInput.IsOpen = false;
                }
                if (panelPoPrice.IsOpen)
                {
                    panelPoPrice.IsOpen = false;
                }
                if (panelOffset.IsOpen)
                {
                    panelOffset.IsOpen = false;
                }
                if (panelPoPriceMarket.IsOpen)
                {
                    panelPoPriceMarket.IsOpen = false;
                }

            // The trigger-type panel and its popup are reset last, after the order panels.
            panelTriggerPoType.Visibility = Visibility.Collapsed;
            if (popupTriggerPo.IsOpen)
            {
                popupTriggerPo.IsOpen = false;
            }
        }

        //刷新所有二级菜单
        private void RefreshAllPopup()
        {
            //报价变化的时候PopupPanel闪烁  延迟5毫秒，解决闪烁问题
            new System.Threading.Tasks.Task(() =>
            {
                // The 5 ms pause runs on a pool thread. The popup work is then marshalled back to
                // the UI thread through the dispatcher, because WPF controls can only be touched
                // on that thread.
                System.Threading.Thread.Sleep(5);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Only these four popups are refreshed, and only if they are already open.
                    // Closing and reopening a popup makes WPF recompute its position against its
                    // target.
                    if (panelQuickPoSend.IsOpen)
                    {
                        panelQuickPoSend.IsOpen = false;
                        panelQuickPoSend.IsOpen = true;
                    }
                    if (panelPoRuleValue.IsOpen)
                    {
                        panelPoRuleValue.IsOpen = false;
                        panelPoRuleValue.IsOpen = true;
                    }
                    if (panelPoPriceInput.IsOpen)
                    {
                        panelPoPriceInput.IsOpen = false;
                        panelPoPriceInput.IsOpen = true;
                    }
                    if (panelPoPrice.IsOpen)
                    {
                        panelPoPrice.IsOpen = false;
                        panelPoPrice.IsOpen = true;
                    }
                });
            }).Start();
        }

        #region 显示与隐藏菜单

        //展示与隐藏PopupPanel
        private void ShowPopupPanel(Popup popup, object sender)
        {
            // Only a UIElement sender changes the anchor; any other sender keeps the previous
            // PlacementTarget.
            if (sender is UIElement)
            {
                popup.PlacementTarget = sender as UIElement;
            }

            // Closing before opening forces an already-open popup to be placed again at its new
            // target.
            popup.IsOpen = false;
            popup.IsOpen = true;
        }

        private void HiddenPopupPanel(Popup popup)
        {
            popup.IsOpen = false;
        }

        //展示与隐藏Panel
        private void ShowPanel(Panel panel, object sender)
        {
            // The sender argument is not used here. Each call schedules a deferred refresh of the
            // open popups.
            panel.Visibility = Visibility.Visible;

            RefreshAllPopup();
        }

        private void HiddenPanel(Panel panel)
        {
            panel.Visibility = Visibility.Collapsed;
        }

        #endregion

        //百分比委托，竞价委托，盘口委托，固定委托 快捷键
        private void ShowPoRuleType(object sender)
        {
            // After the popup opens, the step of the rule-value spinner is set from the rule type:
            // auction steps by 1, percent by 0.01. Any other rule type keeps the last step that
            // was set.
            ShowPopupPanel(panelPoRuleValue, sender);

            switch (ViewModel.SelectedPlaceOrderRuleType)
            {
                case PlaceOrderRuleType.PO_AUCTION:
                    poRuleValueInput.Increment = 1;
                    break;

                case PlaceOrderRuleType.PO_PERCENT:
                    poRuleValueInput.Increment = 0.01M;
                    break;
            }
        }

        //设置界面颜色，以及默认图标
        private void SetUIByPoDirect()
        {
            // Only DIRECT_BUY counts as buy; every other direction value gets the sell labels and
            // the sell style.
            var isBuy = ViewModel.PoEntity.PO.detail.direct == Direct.DIRECT_BUY;

            labelBuyPrice.Visibility = isBuy ? Visibility.Visible : Visibility.Collapsed;
            labelSellPrice.Visibility = isBuy ? Visibility.Collapsed : Visibility.Visible;

            labelCFJBuy.Visibility = isBuy ? Visibility.Visible : Visibility.Collapsed;
            labelCFJSell.Visibility = isBuy ? Visibility.Collapsed : Visibility.Visible;


            // Both styles are looked up with FindResource, which throws if the key cannot be
            // resolved from this control.
            btnSend.Style = isBuy ? (Style) FindResource("ButtonStyleBuy") : (Style) FindResource("ButtonStyleSell");
            btnSend.Width = 185;
        }

        /// <summary>
        /// 价格类型 根据选择的价格显示对应的价格列表  显示限价价格输入或者对手价、最新价、市价
        /// </summary>
        /// <param name="sender"></param>
        private void ShowPoPrice(object sender)
        {
            // Exactly one of the three price popups stays open. AppointPrice shows the input box,
            // OpponentPrice shows the price list, and every other type shows the market popup.
            switch (ViewModel.SelectedPlaceOrderPriceType)
            {
                case PlaceOrderPriceType.AppointPrice:
                    HiddenPopupPanel(panelPoPrice);
                    HiddenPopupPanel(panelPoPriceMarket);
                    ShowPopupPanel(panelPoPriceInput, sender);
                    break;
                case PlaceOrderPriceType.OpponentPrice:
                    HiddenPopupPanel(panelPoPriceInput);
                    HiddenPopupPanel(panelPoPriceMarket);
                    ShowPopupPanel(panelPoPrice, sender);

                    // The opponent-price list shows buy or sell labels, so they are refreshed for
                    // the current direction.
                    SetUIByPoDirect();
                    break;
                default:
                    HiddenPopupPanel(panelPoPriceInput);
                    HiddenPopupPanel(panelPoPrice);
                    ShowPopupPanel(panelPoPriceMarket, sender);
                    break;
            }
        }

        #endregion
        #endregion

        #region IWindowView 成员

        public bool? ShowWindows(ViewName viewName, object outParameter = null, params object[] parameters)
        {
            // Only the dialog cases set a result (the value returned by ShowDialog); tooltip and
            // reset requests return null.
            bool? windowResult = null;
            switch (viewName)
            {
                case ViewName.PlaceOrderPrompt:
                    // outParameter decides whether the tooltip on controlSend is shown; see
                    // SetupToolTip.
                    this.SetupToolTip<PlaceOrderToolTip>(controlSend, outParameter);
                    break;
                case ViewName.TriggerPlaceOrderPrompt:
                    this.SetupToolTip<TriggerPlaceOrderToolTip>(controlSend, outParameter);
                    break;
                case ViewName.AccountUserDefMultiple:
                    Window multipleWindow = ClientHelper.CreateBaseWindow(this, new SELREREX.TradePeak.Views.Settings.AccountUserDefMultiple(), 600, 460, true, false, true);
                    multipleWindow.ResizeMode = ResizeMode.NoResize;
                    // ShowDialog blocks until the account dialog closes, and its result is
                    // returned to the view model.
                    windowResult = multipleWindow.ShowDialog();
                    break;
                // parameters[0], the view model, is the confirmation's DataContext; its send
                // command sends the checked rows and closes the window through HideWindows.
                case ViewName.ConfirmPlaceOrder:
                    // parameters must contain at least one element here, because index 0 is read
                    // without a check.
                    confirmWindow = ClientHelper.CreateBaseWindow(this, new ConfirmPlaceOrder() { DataContext = parameters[0] }, true, false, true);
                    windowResult = confirmWindow.ShowDialog();
                    break;
                case ViewName.ConfirmTriggerPlaceOrder:
                    confirmWindow = ClientHelper.CreateBaseWindow(this, new ConfirmTriggerPlaceOrder() { DataContext = parameters[0] }, true, false, true);
                    windowResult = confirmWindow.ShowDialog();
                    break;
                case ViewName.None:
                    // A None request with no parameters returns null and changes nothing. With any
                    // parameters, their values are not read: trigger mode is switched off and all
                    // panels are hidden.
                    if (parameters.Count() <= 0)
                    {
                        return null;
                    }

                    // 证券代码改变后，关闭触发单的输入方式，防止报价快速变化的时候，出现“最新价超N”报价的情况
                    if (ViewModel != null)
                    {
                        ViewModel.IsTriggerPo = false;
                    }
                    HiddenAllPanels();
                    break;
                default:
                    break;
            }
            return windowResult;
        }

        public void HideWindows(ViewName viewName)
        {
            switch (viewName)
            {
                case ViewName.None:
                    HiddenAllPanels();
                    // Unlike the reset in ShowWindows, this also hides the menu itself. Among the
                    // code shown, only the Loaded handler makes it visible again.
                    panelMenu.Visibility = Visibility.Collapsed;
                    break;
                case ViewName.ConfirmPlaceOrder:
                case ViewName.ConfirmTriggerPlaceOrder:
                    // Both confirmation kinds close the same field, that is, whichever
                    // confirmation was created last.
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

        /// <summary>
        /// 建立wrapper.Left的气泡提示的DataContext与Visible属性
        /// </summary>
        /// <typeparam name="T">声明的ViewModel类型</typeparam>
        /// <param name="tradeButton">控制ToolTip的控件</param>
        /// <param name="showParam">控制ToolTip.Visibility的参数</param>
        private void SetupToolTip<T>(Grid tradeButton, object showParam) where T : new()
        {
            // A fresh instance of T is created on every call and set as the tooltip content.
            var toolTipViewModel = new T();
            var showToolTip = false;
            // The parameter is formatted to a string and parsed. Example: true or "True" gives a
            // visible tooltip, while null formats to an empty string, fails to parse and leaves
            // showToolTip false, so the tooltip is collapsed.
            bool.TryParse(string.Format("{0}", showParam), out showToolTip);
            // This is an explicit cast, so a ToolTip property holding any non-ToolTip object
            // throws here.
            var toolTip = (ToolTip)tradeButton.ToolTip;
            if (tradeButton.ToolTip is ContentControl && toolTip != null)
            {
                ((ContentControl)tradeButton.ToolTip).Content = toolTipViewModel;
            }
            if (toolTip != null)
            {
                toolTip.Visibility = showToolTip
                    ? Visibility.Visible
                    : System.Windows.Visibility.Collapsed;
            }
        }
    }
}
