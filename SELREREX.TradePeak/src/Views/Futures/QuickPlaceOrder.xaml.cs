/*
 * Hosts a quick order entry panel: it creates its view model, sets its module info, routes key
 * presses to one-key order placement and saves UI parameters when the host window closes. Through
 * IWindowView it opens modal dialogs for the user-defined contract multiplier, order confirmation
 * and a confirm message, and it shows or collapses the buy and sell button tooltips. The settings
 * button resizes the docked panel that holds the control, based on the view model's
 * ShowAssistantSetting flag. Dialog windows are kept per view name so HideWindows can close them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using AvalonDock;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility;
using System.Windows.Interactivity;
using SELREREX.TradePeak.Views.Settings;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// Interaction logic for QuickPlaceOrder.xaml
    /// </summary>
    public partial class QuickPlaceOrder : BaseUserControl, IWindowView
    {
        public QuickPlaceOrderViewModel ViewModel
        {
            get
            {
                return this.DataContext as QuickPlaceOrderViewModel;
            }
        }

        /// <summary>
        /// Only the AccountUserDefMultiple, ConfirmPlaceOrder and ConfirmDialog cases write here;
        /// each entry is the window opened last for that name.
        /// </summary>
        private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

        /// <summary>
        /// Gets the panel's actual width just before ButtonShowSetting_OnClick narrows it to 330.
        /// </summary>
        double poPanelWidth;
        public QuickPlaceOrder()
        {
            this.InitializeComponent();
            this.DataContext = new QuickPlaceOrderViewModel(this);
            this.ModuleItemInfo = SELREREX.TradePeak.Common.ModuleItemConstant.QuickPlaceOrder;

            this.Initialize();
            // The host window is looked up on Loaded because Window.GetWindow finds no window
            // before the control is in a window's tree; removing the handler before adding it
            // means Loaded firing again does not attach a second handler, so SaveUIParams runs
            // once per close.
            Loaded += new RoutedEventHandler((object sender, RoutedEventArgs e) =>
            {
                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Closing -= new CancelEventHandler(QuickPlaceOrder_Closing);
                    window.Closing += new CancelEventHandler(QuickPlaceOrder_Closing);
                }
            });
        }
        /// <summary>
        /// Saves UI parameters as the host window closes; the close is never cancelled here.
        /// </summary>
        private void QuickPlaceOrder_Closing(object sender, CancelEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.SaveUIParams();
            }
        }

        /// <summary>
        /// Marks the key event handled only when OneKeyPlaceOrder returns true, so other keys keep
        /// routing normally.
        /// </summary>
        void Initialize()
        {
            // 一键下单
            this.KeyDown += (sender, e) => { if (ClientHelper.OneKeyPlaceOrder(ViewModel, e)) e.Handled = true; };
        }

        /// <summary>
        /// Returns the dialog result only when a case created a window; PlaceOrderPrompt,
        /// CustomQuotes and unknown names return null.
        /// </summary>
        public bool? ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
        {
            bool? dialogResult = null;
            BaseWindow baseWindow = null;
            BaseUserControl baseUserControl = null;
            switch (viewName)
            {
                case ViewName.AccountUserDefMultiple:
                    // 用户自定义合约乘数视图
                    baseUserControl = new AccountUserDefMultiple();

                    // 创建窗口
                    baseWindow = ClientHelper.CreateBaseWindow(this, baseUserControl, 600, 460, true, false, true);
                    // Fixed 600 by 460 size with resizing turned off.
                    baseWindow.ResizeMode = ResizeMode.NoResize;
                    if (dicWindow.ContainsKey(ViewName.AccountUserDefMultiple))
                    {
                        dicWindow[ViewName.AccountUserDefMultiple] = baseWindow;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.AccountUserDefMultiple, baseWindow);
                    }
                    break;
                // parameters[0] becomes the confirmation dialog's DataContext; with null or empty
                // parameters nothing is shown and null is returned.
                case ViewName.ConfirmPlaceOrder:
                    // 下单确认
                    if (null != parameters && parameters.Length > 0)
                    {
                        baseUserControl = new ConfirmPlaceOrder() { DataContext = parameters[0] };
                        baseWindow = ClientHelper.CreateBaseWindow(this, baseUserControl, true, false, true);
                        if (dicWindow.ContainsKey(ViewName.ConfirmPlaceOrder))
                        {
                            dicWindow[ViewName.ConfirmPlaceOrder] = baseWindow;
                        }
                        else
                        {
                            dicWindow.Add(ViewName.ConfirmPlaceOrder, baseWindow);
                        }
                    }
                    break;
                case ViewName.PlaceOrderPrompt:
                    bool isChecked = false;
                    // outParameter is formatted to text and then parsed: a bool true or the string
                    // "true" (any case) gives true, while null formats to an empty string, fails
                    // to parse and leaves isChecked false.
                    bool.TryParse(string.Format("{0}", outParameter), out isChecked);
                    // These direct casts throw if a button's ToolTip is set to something other
                    // than a ToolTip; an unset tooltip stays null.
                    var tipBuy = (ToolTip)controlBuy.ToolTip;
                    var tipSell = (ToolTip)controlSell.ToolTip;
                    if (isChecked)
                    {
                        var ppToolTip = new PlaceOrderToolTip();
                        if (controlBuy.ToolTip is ContentControl && tipBuy != null)
                        {
                            ((ContentControl)controlBuy.ToolTip).Content = ppToolTip;
                            tipBuy.Visibility = Visibility.Visible;
                        }
                        if (controlSell.ToolTip is ContentControl && tipSell != null)
                        {
                            ((ContentControl)controlSell.ToolTip).Content = ppToolTip;
                            tipSell.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        // Unchecked prompt setting: collapse whichever tooltips exist instead of
                        // swapping their content.
                        if (tipBuy != null)
                        {
                            tipBuy.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        if (tipSell != null)
                        {
                            tipSell.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    break;
                case ViewName.ConfirmDialog:
                    // outParameter becomes the message text; a null outParameter gives an empty
                    // message.
                    baseWindow = new Common.ConfirmDialog()
                    {
                        Owner = Window.GetWindow(this),
                        ResizeMode = ResizeMode.NoResize,
                        ShowMaximizeButton = false,
                        ShowMinimizeButton = true,
                        Width = 400,
                        Height = 300,
                        Message = string.Format("{0}", outParameter)
                    };
                    if (dicWindow.ContainsKey(ViewName.ConfirmDialog))
                    {
                        dicWindow[ViewName.ConfirmDialog] = baseWindow;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.ConfirmDialog, baseWindow);
                    }
                    break;
                case ViewName.CustomQuotes:
                    break;
            }
            if (baseWindow != null)
            {
                dialogResult = baseWindow.ShowDialog();
            }
            return dialogResult;
        }

        /// <summary>
        /// Closes the window recorded for the name, if any; names never shown are ignored.
        /// </summary>
        public void HideWindows(ViewName viewName)
        {
            if (dicWindow.ContainsKey(viewName))
            {
                dicWindow[viewName].Close();
            }
        }

        /// <summary>
        /// The DockingManager and ManagedContent ancestors are found at click time, since the
        /// module is loaded dynamically; if either of them or the restored resizing panel is
        /// missing, nothing changes.
        /// </summary>
        protected void ButtonShowSetting_OnClick(object sender, RoutedEventArgs e)
        {
            // 动态加载模块要动态获取其父节点
            var docManagerQueryEP = DockingHelper.GetParentByControlType<DockingManager>(this);
            var managedContent = DockingHelper.GetParentByControlType<ManagedContent>(this);
            if (docManagerQueryEP == null || managedContent == null) return;

            ResizingPanel resizingPanel = DockingHelper.GetRestoredResizingPanelByContent(docManagerQueryEP, managedContent);

            if (resizingPanel == null)
            {
                return;
            }
            // When ShowAssistantSetting is true the panel is widened to 650; otherwise its current
            // width is recorded and it is narrowed to 330.
            if (ViewModel.ShowAssistantSetting)
            {
                ResizingPanel.SetResizeWidth(resizingPanel, new GridLength(650));
                return;
            }
            poPanelWidth = resizingPanel.ActualWidth;
            ResizingPanel.SetResizeWidth(resizingPanel, new GridLength(330));
        }
        /// <summary>
        /// Passes the full-screen flag straight to the base control's ZoomWindow.
        /// </summary>
        public void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);
        }
    }
}
