/*
 * Position calculator linking lots (num), leverage (lever) and the entity's Capital through value
 * = contract unit × last price × lots. Under rule KQ, changing lots or capital recomputes leverage
 * as value ÷ capital. Under NKHeight, changing leverage or capital recomputes lots as capital ×
 * leverage ÷ (unit × last price). Each handler stores results on the entity, copies them into the
 * text boxes and updates MarketValue. The Checked handlers gray out whichever box is derived.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CppBllWrapper;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Controls;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Futures;
using SELREREX.TradePeak.Views.Common;
using System.Windows.Threading;

namespace SELREREX.TradePeak.Views.Futures
{
  /// <summary>
  /// PositionCalculator.xaml 的交互逻辑
  /// </summary>
  public partial class PositionCalculator : BaseUserControl
  {
    public PositionCalculatorViewModel ViewModel { get { return this.DataContext as PositionCalculatorViewModel; } }

    //窗体
    private Dictionary<ViewName, BaseWindow> dicWindow = new Dictionary<ViewName, BaseWindow>();
       
    /// <summary>
    /// The list reference is passed to the view model as is.
    /// </summary>
    public PositionCalculator(List<CppBllWrapper.CodeID> codeIdList)
    {
      InitializeComponent();

      List<CodeID> newCodeIDList = codeIdList;
      this.DataContext = new PositionCalculatorViewModel(newCodeIDList);          
    }

    /// <summary>
    /// Always returns true without opening anything; HideWindows likewise does nothing.
    /// </summary>
    public System.Nullable<bool> ShowWindows(ViewName viewName, object outParameter, params object[] parameters)
    {
      return true;
    }

    /// <summary> 
    /// 隐藏窗体
    /// </summary>
    /// <param name="viewName"></param>
    public void HideWindows(ViewName viewName)
    {      
    }

    #region 文本变化后联动事件

    /// <summary>
    /// 委托单位-手 改变后的响应
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void NumToLever_Changed(object sender, TextChangedEventArgs e)
    {
      if (ViewModel == null)
        return;
      double dHeight = 0;
      double dNumber = 0;
      // Example: unit 10, last price 3500, 2 lots and capital 70000 give 10 × 3500 × 2 ÷ 70000 =
      // 1. That is stored as "1.000", and the market value is 70000.
      if (ViewModel.currentPlaceOrderRule.type == CppBllWrapper.FutureBiz.CalculatorRuleType.KQ)
      {       
        // 杠杆＝采购品种的合约单位*委托单价*采购手数÷保证金金额
        double.TryParse(ViewModel.PositionCalculatorEntity.Capital, out dHeight);
        string sNum = num.Text;
        double.TryParse(sNum, out dNumber);
        // A zero or unparsable capital, or no tick yet, gives "0.000" instead of dividing by zero.
        if (dHeight != 0 && ViewModel.CurrentTickEntity != null)
          ViewModel.PositionCalculatorEntity.Lever = (ViewModel.CurrentContractPropertyEntity.ContractProperty.nContractUnit * ViewModel.CurrentTickEntity.Tick.last * dNumber / dHeight).ToString("f3");
        else
          ViewModel.PositionCalculatorEntity.Lever = 0.ToString("f3");
        ViewModel.MarketValue = ViewModel.CurrentTickEntity != null ? ViewModel.CurrentContractPropertyEntity.ContractProperty.nContractUnit * ViewModel.CurrentTickEntity.Tick.last * dNumber : 0;
      }
      // Runs under every rule, so outside KQ the lever box is only refreshed from the entity.
      lever.Text = ViewModel.PositionCalculatorEntity.Lever;      
    }

    /// <summary>
    /// 杠杆 改变后的响应
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LeverToNum_Changed(object sender, TextChangedEventArgs e)
    {
      if (ViewModel == null)
        return;
     
      // Only NKHeight derives lots from leverage; other rules just refresh num from the entity.
      if (ViewModel.currentPlaceOrderRule.type == CppBllWrapper.FutureBiz.CalculatorRuleType.NKHeight)
      {        
        double dHeight;
        double.TryParse(ViewModel.PositionCalculatorEntity.Capital, out dHeight);
        double dLever;
        string sLever = lever.Text;
        double.TryParse(sLever, out dLever);
        //采购手数=委托本金数×倍数÷采购品种的合约单位÷委托单价
        if (ViewModel.CurrentTickEntity != null && ViewModel.CurrentTickEntity.Tick.last != 0)
          ViewModel.PositionCalculatorEntity.Number = (dHeight * dLever / (ViewModel.CurrentContractPropertyEntity.ContractProperty.nContractUnit * ViewModel.CurrentTickEntity.Tick.last)).ToString("f3");
        else
          ViewModel.PositionCalculatorEntity.Number = 0.ToString("f3");
        double dNum = 0;
        // Market value uses the rounded three-decimal string, so it matches the lot count shown.
        double.TryParse(ViewModel.PositionCalculatorEntity.Number, out dNum);
        // Without a current tick the market value is 0.
        ViewModel.MarketValue = ViewModel.CurrentTickEntity != null ? ViewModel.CurrentContractPropertyEntity.ContractProperty.nContractUnit * ViewModel.CurrentTickEntity.Tick.last * dNum : 0;
      }
      num.Text = ViewModel.PositionCalculatorEntity.Number;     
    }

    /// <summary>
    /// 委托金额 改变后的响应
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Capital_Changed(object sender, TextChangedEventArgs e)
    {
      if (ViewModel == null)
        return;

      double dCapital = 0;
      double dLever = 0;
      double dMum = 0;
      string sLever, sNum;
      if (ViewModel.currentPlaceOrderRule.type == CppBllWrapper.FutureBiz.CalculatorRuleType.NKHeight)
      {
        sLever = lever.Text;
        // Capital comes from the entity, not a text box, so the handler sees a new value only once
        // the entity has been updated.
        double.TryParse(ViewModel.PositionCalculatorEntity.Capital, out dCapital);
        double.TryParse(sLever, out dLever);
        //采购手数=委托本金数×倍数÷采购品种的合约单位÷委托单价
        if (ViewModel.CurrentTickEntity != null && ViewModel.CurrentTickEntity.Tick.last != 0)
          ViewModel.PositionCalculatorEntity.Number = (dCapital * dLever / (ViewModel.CurrentContractPropertyEntity.ContractProperty.nContractUnit * ViewModel.CurrentTickEntity.Tick.last)).ToString("f3");
        else
          ViewModel.PositionCalculatorEntity.Number = 0.ToString("f3");
        num.Text = ViewModel.PositionCalculatorEntity.Number;
        double.TryParse(ViewModel.PositionCalculatorEntity.Number, out dMum);
        ViewModel.MarketValue = ViewModel.CurrentTickEntity != null ? ViewModel.CurrentContractPropertyEntity.ContractProperty.nContractUnit * ViewModel.CurrentTickEntity.Tick.last * dMum : 0;
      }
      else
      {        
        // 杠杆＝采购品种的合约单位*委托单价*采购手数÷保证金金额        
        double.TryParse(ViewModel.PositionCalculatorEntity.Capital, out dCapital);
        // Outside NKHeight, lots stay fixed and leverage is derived, as NumToLever_Changed does
        // under KQ.
        sNum = num.Text;
        double.TryParse(sNum, out dMum);
        if (dCapital != 0 && ViewModel.CurrentTickEntity != null)
          ViewModel.PositionCalculatorEntity.Lever = (ViewModel.CurrentContractPropertyEntity.ContractProperty.nContractUnit * ViewModel.CurrentTickEntity.Tick.last * dMum / dCapital).ToString("f3");
        else
          ViewModel.PositionCalculatorEntity.Lever = 0.ToString("f3");
      }
      // Covers both branches: dMum holds the derived lots under NKHeight and the lot box's value
      // otherwise.
      ViewModel.MarketValue = ViewModel.CurrentTickEntity != null ? ViewModel.CurrentContractPropertyEntity.ContractProperty.nContractUnit * ViewModel.CurrentTickEntity.Tick.last * dMum : 0;
      lever.Text = ViewModel.PositionCalculatorEntity.Lever;     
    }
    #endregion

    /// <summary>
    /// The null checks matter because Checked can be raised while InitializeComponent is still
    /// loading, before lever and num are assigned; here the leverage box is grayed as the derived
    /// one.
    /// </summary>
    private void NumToLever_Checked(object sender, RoutedEventArgs e)
    {
      if (lever != null)
        lever.Background = System.Windows.Media.Brushes.Gray;
      if (num != null)
        num.Background = System.Windows.Media.Brushes.Transparent;
    }

    /// <summary>
    /// Mirror of NumToLever_Checked: the lot box becomes the grayed, derived one.
    /// </summary>
    private void LeverToNum_Checked(object sender, RoutedEventArgs e)
    {
      if (num != null)
        num.Background = System.Windows.Media.Brushes.Gray;
      if (lever != null)
        lever.Background = System.Windows.Media.Brushes.Transparent;
    }
  }
}
