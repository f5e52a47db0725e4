/*
 * Order-entry control for trigger orders. It creates its view model, saves UI parameters when the
 * host window closes, and passes key presses to the one-key ordering helper. ShowWindows opens
 * modal dialogs chosen by ViewName and keeps the latest window for each name so HideWindows can
 * close it. The two prompt names do not open a window; they only show or hide the buy and sell
 * button tooltips. The settings button resizes the docking panel around this control to fit the
 * assistant settings view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using AvalonDock;

using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// TriggerPlaceOrder.xaml 的交互逻辑
    /// </summary>
    public partial class TriggerPlaceOrder : BaseUserControl, IWindowView
    {
        public TriggerPlaceOrderViewModel ViewModel
        {
            get
            {
                return this.DataContext as TriggerPlaceOrderViewModel;
            }
        }

        /// <summary>
        /// Holds the panel's actual width, recorded just before the panel is narrowed to 330.
        /// </summary>
        private double poPanelWidth;

        /// <summary>
        /// Holds at most one window per ViewName. Opening another dialog of the same name replaces
        /// the entry, and HideWindows closes whichever window is stored.
        /// </summary>
        Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

        public TriggerPlaceOrder()
        {
            InitializeComponent();
            // Must be set before Initialize, because both the Closing handler and the key handler
            // read ViewModel.
            this.DataContext = new TriggerPlaceOrderViewModel(this);
            this.ModuleItemInfo = ModuleItemConstant.TriggerPlaceOrder;
            Initialize();
        }

        private void TriggerPlaceOrder_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ViewModel is null if the DataContext has been replaced with another type, so the
            // save is skipped in that case.
            if (this.ViewModel != null)
            {
                this.ViewModel.SaveUIParams();
            }
        }

        private void Initialize()
        {
            // The host window can only be found once the control is in the visual tree, so Closing
            // is hooked here. Removing the handler before adding it keeps a single subscription if
            // Loaded fires more than once.
            this.Loaded += (sender, e) =>
            {
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Closing -= TriggerPlaceOrder_Closing;
                    window.Closing += TriggerPlaceOrder_Closing;
                }
            };
            // 一键下单
            this.KeyDown += (sender, e) => { if (ClientHelper.OneKeyPlaceOrder(ViewModel, e)) e.Handled = true; };
        }

        /// <summary>
        /// Returns the dialog result when a window is shown and null otherwise. The confirm views
        /// take parameters[0] as their DataContext. If no parameters are passed, no window opens
        /// and null is returned.
        /// </summary>
        public bool? ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
        {
            bool? dialogResult = null;
            BaseWindow win = null;
            BaseUserControl control = null;

            switch (viewName)
            {
                case ViewName.AccountUserDefMultiple:
                    control = new SELREREX.TradePeak.Views.Settings.AccountUserDefMultiple();
                    // The account dialog has a fixed size of 600 by 460 and cannot be resized.
                    win = ClientHelper.CreateBaseWindow(this, control, 600, 460, true, false, true);
                    win.ResizeMode = ResizeMode.NoResize;
                    // Uses replace-or-add so the dictionary always points at the newest window of
                    // this name.
                    if (dicWindow.ContainsKey(ViewName.AccountUserDefMultiple))
                    {
                        dicWindow[ViewName.AccountUserDefMultiple] = win;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.AccountUserDefMultiple, win);
                    }
                    break;
                case ViewName.ConfirmTriggerPlaceOrder:
                    if (parameters != null && parameters.Length > 0)
                    {
                        control = new ConfirmTriggerPlaceOrder { DataContext = parameters[0] };
                        win = ClientHelper.CreateBaseWindow(this, control, true, false, true);
                        if (dicWindow.ContainsKey(ViewName.ConfirmTriggerPlaceOrder))
                        {
                            dicWindow[ViewName.ConfirmTriggerPlaceOrder] = win;
                        }
                        else
                        {
                            dicWindow.Add(ViewName.ConfirmTriggerPlaceOrder, win);
                        }
                    }
                    break;
                case ViewName.ConfirmPlaceOrder:
                    if (parameters != null && parameters.Length > 0)
                    {
                        control = new ConfirmPlaceOrder { DataContext = parameters[0] };
                        win = ClientHelper.CreateBaseWindow(this, control, true, false, true);
                        if (dicWindow.ContainsKey(ViewName.ConfirmPlaceOrder))
                        {
                            dicWindow[ViewName.ConfirmPlaceOrder] = win;
                        }
                        else
                        {
                            dicWindow.Add(ViewName.ConfirmPlaceOrder, win);
                        }
                    }

                    break;
                case ViewName.PlaceOrderPrompt:
                    // The same outParameter controls both buttons, so buy and sell tooltips are
                    // always shown or hidden together.
                    SetupToolTip<PlaceOrderToolTip>(controlBuy, outParameter);
                    SetupToolTip<PlaceOrderToolTip>(controlSell, outParameter);
                    break;
                case ViewName.TriggerPlaceOrderPrompt:
                    SetupToolTip<TriggerPlaceOrderToolTip>(controlTriggerBuy, outParameter);
                    SetupToolTip<TriggerPlaceOrderToolTip>(controlTriggerSell, outParameter);
                    break;
                case ViewName.ConfirmDialog:
                    // Built directly, not through CreateBaseWindow. A null outParameter gives an
                    // empty message, because string.Format writes null as "".
                    win = new ConfirmDialog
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
                        dicWindow[ViewName.ConfirmDialog] = win;
                    }
                    else
                    {
                        dicWindow.Add(ViewName.ConfirmDialog, win);
                    }
                    break;
            }

            if (win != null)
            {
                // ShowDialog blocks until the window closes. The closed window stays in dicWindow
                // until another of the same name replaces it.
                dialogResult = win.ShowDialog();
            }

            return dialogResult;
        }

        /// <summary>
        /// 设置指定ToolTip显示
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tradeButton"></param>
        private void SetupToolTip<T>(Grid tradeButton, object showParam) where T : new()
        {
            // A new tooltip view is created on every call and replaces the previous content when
            // the tooltip is a ContentControl.
            T toolTip = new T();
            if (tradeButton.ToolTip is ContentControl)
            {
                ((ContentControl)tradeButton.ToolTip).Content = toolTip;
            }
            var visible = false;
            // Parses the parameter's text as a boolean. "True" or "true" makes the tooltip
            // visible, while "yes" or null fails to parse, leaves visible false and collapses the
            // tooltip.
            bool.TryParse(string.Format("{0}", showParam), out visible);
            System.Windows.Controls.ToolTip tip = (System.Windows.Controls.ToolTip)tradeButton.ToolTip;
            if (tip != null)
            {
                tip.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public void HideWindows(ViewName viewName)
        {
            // Closes only a window recorded by ShowWindows. Names that never opened a window are
            // ignored.
            if (dicWindow.ContainsKey(viewName))
            {
                dicWindow[viewName].Close();
            }
        }

        public new void ZoomWindow(bool isFull)
        {
            base.ZoomWindow(isFull);
        }

        protected void ButtonShowSetting_OnClick(object sender, RoutedEventArgs e)
        {
            // Walks up from this control to find the docking manager and the content item that
            // hosts it. If either is missing, nothing is resized.
            var mDockingManager = DockingHelper.GetParentByControlType<DockingManager>(this);
            var mContent = DockingHelper.GetParentByControlType<ManagedContent>(this);
            if (mDockingManager != null && mContent != null)
            {
                var resizingPanel = DockingHelper.GetRestoredResizingPanelByContent(mDockingManager, mContent);
                if (resizingPanel != null)
                {
                    // When assistant settings are showing, the panel widens to 650. Otherwise its
                    // current width is recorded and the panel narrows to 330.
                    if (ViewModel.ShowAssistantSetting)
                    {
                        ResizingPanel.SetResizeWidth(resizingPanel, new GridLength(650));
                    }
                    else
                    {
                        poPanelWidth = resizingPanel.ActualWidth;
                        ResizingPanel.SetResizeWidth(resizingPanel, new GridLength(330));
                    }
                }
            }
        }
    }
}
