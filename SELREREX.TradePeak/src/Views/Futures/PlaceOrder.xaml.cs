/*
 * Code-behind for the futures order-entry view. It creates PlaceOrderViewModel with itself as the
 * view. It also builds three settings view models and gives each one to its UI controls and to the
 * main view model. The view model calls back through ShowWindows and HideWindows, keyed by
 * ViewName, to open modal windows, swap trade-button tooltips or toggle the assistant checkboxes.
 * dicWindow keeps the latest window per ViewName so HideWindows can close it, and UI parameters
 * are saved when the host window closes.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using SELREREX.Utility;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.TradePeak.Views.Settings;

namespace SELREREX.TradePeak.Views.Futures
{
  /// <summary>
  /// PlaceOrder.xaml 的交互逻辑
  /// </summary>
  public partial class PlaceOrder : BaseUserControl, IWindowView
  {
    /// <summary>
    /// Null until Initialize sets DataContext, or after DataContext is replaced by anything that is
    /// not a PlaceOrderViewModel.
    /// </summary>
    public PlaceOrderViewModel ViewModel { get { return this.DataContext as PlaceOrderViewModel; } }

    //窗体
    private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();

    public PlaceOrder()
    {
      // Must run before Initialize, which uses named XAML elements such as coverAssistantSetting
      // and rbMode1 that are assigned here.
      InitializeComponent();

      Initialize();
    }

    private void Initialize()
    { 
      // Must come first: every later ViewModel access goes through the DataContext cast and would
      // otherwise get null.
      this.DataContext = new PlaceOrderViewModel(this);

      //平仓助手
      CoverAssistantSettingViewModel coverAssistantVM = new CoverAssistantSettingViewModel();
      // One instance is shared by both assistant controls and the order view model, so a change
      // made in either control is seen by the other and by PlaceOrderViewModel.
      coverAssistantSetting.SetDataContext(coverAssistantVM);
      coverAssistantSetting1.SetDataContext(coverAssistantVM);
      ViewModel.SetCoverAssistantSettingViewModel(coverAssistantVM);

      //平仓触发设置      
      CoverTriggerSettingViewModel coverTriggerSettingViewModel = new CoverTriggerSettingViewModel();
      // Same sharing: the trigger and adjust controls read and write one
      // CoverTriggerSettingViewModel.
      coverTriggerSetting.SetDataContext(coverTriggerSettingViewModel);
      coverAdjustSetting.SetDataContext(coverTriggerSettingViewModel);
      ViewModel.SetCoverTriggerSettingViewModel(coverTriggerSettingViewModel);

      //交易模式设置
      TradeModeSettingViewModel tradeModeSettingViewModel = new TradeModeSettingViewModel();
      tradeModeSettingSetting.SetDataContext(tradeModeSettingViewModel);
      ViewModel.SetTradeModeSettingViewModel(tradeModeSettingViewModel);

      this.ModuleItemInfo = ModuleItemConstant.PlaceOrder;


      // Loaded can fire more than once, so removing before adding keeps one Closing subscription
      // per window instead of saving several times.
      this.Loaded += (param0, param1) =>
          {
            //解决关闭报价时，自动开平仓弹出窗体，切换品种又弹出
            System.Windows.Window window = System.Windows.Window.GetWindow(this);
            if (window != null)
            {
              window.Closing -= QuickPlaceOrder_Closing;
              window.Closing += QuickPlaceOrder_Closing;
            }
          };
      

      //设置下拉与平仓助手联动
      cbUseCA.Click += (sender, e) =>
        {
          CheckAndPopup(sender, popupCA);
        };

      cbUseTCA.Click += (sender, e) =>
        {
          CheckAndPopup(sender, popupTCA);
        };

      // Clicking a radio button checks it, so choosing either option opens popupTCA.
      rbUseTCA.Click += (sender, e) =>
      {
        CheckAndPopup(sender, popupTCA);
      };

      rbNotUseTCA.Click += (sender, e) =>
      {
        CheckAndPopup(sender, popupTCA);
      };

      //委托方式
      rbMode1.Click += BtnSelectMode_Click;
      rbMode2.Click += BtnSelectMode_Click;
      rbMode3.Click += BtnSelectMode_Click;
      rbMode4.Click += BtnSelectMode_Click;
      rbMode5.Click += BtnSelectMode_Click;
      rbMode6.Click += BtnSelectMode_Click;
    }


    /// <summary>
    /// Saves the UI parameters as the host window starts closing; the close is never cancelled
    /// here.
    /// </summary>
    private void QuickPlaceOrder_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (ViewModel != null)
      {
        ViewModel.SaveUIParams();
      }
    }

    /// <summary>
    /// Window cases build a fresh window on each call, record it in dicWindow and show it with
    /// ShowDialog, so the call blocks until it closes and returns its result. Tooltip cases, the
    /// None case and confirmation cases without parameters return null.
    /// </summary>
    public System.Nullable<bool> ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
    {
      System.Nullable<bool> ret = null;
      BaseWindow window = null;
      BaseUserControl uc = default(BaseUserControl);
      //ShowWindows的方法参数方法的重载内容越来越多，后续如果移除相关方法只需同比移除对应的视图中的内容，反之亦然
      switch (viewName)
      {
        case ViewName.AccountUserDefMultiple:

          uc = new AccountUserDefMultiple();
          // The window is stored under AccountUserDefMultiple, so
          // HideWindows(AccountUserDefMultiple) closes it.
          window = ClientHelper.CreateBaseWindow(this, uc, 600, 460, true, false, true);
          window.ResizeMode = System.Windows.ResizeMode.NoResize;
          // Overwriting instead of Add keeps repeat calls from throwing on an existing key; every
          // window case below does the same.
          if (dicWindow.ContainsKey(ViewName.AccountUserDefMultiple))
          {
            dicWindow[ViewName.AccountUserDefMultiple] = window;
          }
          else
          {
            dicWindow.Add(ViewName.AccountUserDefMultiple, window);
          }
          break;

        case ViewName.TradeCancleSettings:

          uc = new TradeCancleSettings();
          window = ClientHelper.CreateBaseWindow(this, uc, 950, 600, true, false, true);
          if (dicWindow.ContainsKey(ViewName.TradeCancleSettings))
          {
            dicWindow[ViewName.TradeCancleSettings] = window;
          }
          else
          {
            dicWindow.Add(ViewName.TradeCancleSettings, window);
          }
          break;
        case ViewName.ConfirmPlaceOrder:
          // Confirmation views take parameters[0] as DataContext; with no parameter nothing is
          // shown and null is returned.
          if (parameters != null && parameters.Length > 0)
          {
            uc = new ConfirmPlaceOrder() { DataContext = parameters[0] };
            window = ClientHelper.CreateBaseWindow(this, uc, true, false, true);
            if (dicWindow.ContainsKey(ViewName.ConfirmPlaceOrder))
            {
              dicWindow[ViewName.ConfirmPlaceOrder] = window;
            }
            else
            {
              dicWindow.Add(ViewName.ConfirmPlaceOrder, window);
            }
          }
          break;
        case ViewName.ConfirmModePlaceOrder:
          if (parameters != null && parameters.Length > 0)
          {
            uc = new ConfirmModePlaceOrder() { DataContext = parameters[0] };
            window = ClientHelper.CreateBaseWindow(this, uc, true, false, true);
            if (dicWindow.ContainsKey(ViewName.ConfirmModePlaceOrder))
            {
              dicWindow[ViewName.ConfirmModePlaceOrder] = window;
            }
            else
            {
              dicWindow.Add(ViewName.ConfirmModePlaceOrder, window);
            }
          }
          break;

        case ViewName.PlaceOrderPrompt:
          bool isSelling = false;
          if (parameters != null && parameters.Length > 0)
          {
            // A Sell direction picks the sell button grid; any other direction, or no parameter,
            // picks the buy grid.
            isSelling = ((CppBllWrapper.FutureBiz.Direct)parameters[0] == CppBllWrapper.FutureBiz.Direct.Sell);
          }
          Grid tradeButton = isSelling ? controlSell : controlBuy;
          this.SetupToolTip<PlaceOrderToolTip>(tradeButton, outParameter);
          break;

        case ViewName.TriggerPlaceOrderPrompt:
          this.SetupToolTip<TriggerPlaceOrderToolTip>(controlSend, outParameter);
          break;

        case ViewName.ConfirmTriggerPlaceOrder:
          if (parameters != null && parameters.Length > 0)
          {
            uc = new ConfirmTriggerPlaceOrder() { DataContext = parameters[0] };
            window = ClientHelper.CreateBaseWindow(this, uc, true, false, true);
            if (dicWindow.ContainsKey(ViewName.ConfirmTriggerPlaceOrder))
            {
              dicWindow[ViewName.ConfirmTriggerPlaceOrder] = window; 
            }
            else
            {
              dicWindow.Add(ViewName.ConfirmTriggerPlaceOrder, window);
            }
          }
          break;
        
        case ViewName.ConfirmDialog:

          // Built directly instead of through CreateBaseWindow, with outParameter formatted into
          // the message.
          window = new ConfirmDialog()
          {
            Owner = System.Windows.Window.GetWindow(this),
            ResizeMode = System.Windows.ResizeMode.NoResize,
            ShowMaximizeButton = false,
            ShowMinimizeButton = true,
            Width = 400,
            Height = 300,
            Message = string.Format("{0}", outParameter)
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

        case ViewName.ConfirmAdjustPosition:
          if (parameters != null && parameters.Length > 0)
          {
            uc = new ConfirmAdjustPosition() { DataContext = parameters[0] };
            window = ClientHelper.CreateBaseWindow(this, uc, true, false, true);
            if (dicWindow.ContainsKey(ViewName.ConfirmAdjustPosition))
            {
              dicWindow[ViewName.ConfirmAdjustPosition] = window;
            }
            else
            {
              dicWindow.Add(ViewName.ConfirmAdjustPosition, window);
            }
          }
          break;
        case ViewName.None:
          // The None case is used as a command: outParameter names the setting and parameters[0]
          // tells whether it is in use. "isAutoOpenCover" targets cbUseCA, and any other name
          // targets cbUseTCA; a setting in use disables its checkbox.
          string sName = (string)outParameter;
          bool isUse = (bool)parameters[0];
          if (sName.ToString().Equals("isAutoOpenCover"))
          {
            cbUseCA.IsEnabled = !isUse;
          }
          else
          {
            cbUseTCA.IsEnabled = !isUse;
          }

          break;
      }
      if (window != null)
        ret = window.ShowDialog();

      return ret;
    }

    /// <summary>
    /// Closes the last window stored for viewName; names never shown are ignored. Closing a modal
    /// window ends the ShowDialog call that opened it.
    /// </summary>
    public void HideWindows(ViewName viewName)
    {
      if (dicWindow.ContainsKey(viewName))
      {
        dicWindow[viewName].Close();
      }
    }

    /// <summary>
    /// Only opens popupMS; this handler never closes it.
    /// </summary>
    private void BtnSelectMode_Click(object sender, System.Windows.RoutedEventArgs e)
    { 
      this.popupMS.IsOpen = true;
    }

    /// <summary>
    /// 切换，并弹出界面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="popup"></param>
    private void CheckAndPopup(object sender, System.Windows.Controls.Primitives.Popup popup)
    {
      bool ret = false;
      System.Windows.Controls.Primitives.ToggleButton button = sender as System.Windows.Controls.Primitives.ToggleButton;
      if (button != null)
      {
        bool? isChecked = button.IsChecked;
        // True only when IsChecked is true; an indeterminate null state, or a sender that is not a
        // ToggleButton, closes the popup.
        ret = isChecked.GetValueOrDefault() && isChecked.HasValue;
      }
      popup.IsOpen = ret;
    }

    /// <summary>
    /// 设置此界面下的ToolTip界面
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="tradeButton"></param>
    /// <param name="showParam"></param>
    private void SetupToolTip<T>(Grid tradeButton, object showParam) where T : new()
    {
      // A new content instance is created on every call, so an earlier tooltip's state is not
      // kept.
      T entity = new T();
      bool ifNeedShow = false;
      // A failed parse leaves ifNeedShow false: only text that parses as true, such as a boxed
      // true, shows the tooltip.
      bool.TryParse(string.Format("{0}", showParam), out ifNeedShow);

      System.Windows.Controls.ToolTip currentToolTip = (System.Windows.Controls.ToolTip)tradeButton.ToolTip; 
      // Content is swapped only when the button already has a ToolTip; otherwise nothing changes.
      if (tradeButton.ToolTip is System.Windows.Controls.ContentControl && currentToolTip != null)
      {
        (tradeButton.ToolTip as System.Windows.Controls.ContentControl).Content = entity;
      }

      if (currentToolTip != null)
        currentToolTip.Visibility = ifNeedShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
    }
  }
}
