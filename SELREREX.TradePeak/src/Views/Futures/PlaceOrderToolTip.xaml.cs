/*
 * Order tooltip content whose code only loads its XAML layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SELREREX.TradePeak.Views.Futures
{
  /// <summary>
  /// PlaceOrderToolTip.xaml 的交互逻辑
  /// </summary>
  public partial class PlaceOrderToolTip : UserControl
  {
    public PlaceOrderToolTip()
    {
      InitializeComponent();
    }
  }
}
