/*
 * Colours a first-level quote price by comparing it with a reference price from the tick: above
 * the reference uses the red quote colour, below uses the green one, and equal keeps the default.
 * The price comes from values[0] and the tick from values[1] of a multi-binding. A global setting
 * decides whether the reference is the previous close or the previous settlement price.
 */
namespace SELREREX.TradePeak.Converter
{
	using System;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media;

	using SELREREX.TradePeak.Common;
	using SELREREX.TradePeak.Entity;

	/// <summary>
	/// 1档行情显示颜色转换
	/// </summary>
	public class TickToBrushConverter : IMultiValueConverter
	{
		#region 实现IMultiValueConverter
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            Color normColor = (Color)Application.Current.Resources["ColorDefaultQuote"];
            Color redColor = (Color)Application.Current.Resources["ColorDefaultQuoteRed"];
            Color greenColor = (Color)Application.Current.Resources["ColorDefaultQuoteGreen"];
			
			// Missing inputs, an unset price, or a second value that is not a TickDeepLevelEntity
			// all return the default quote colour.
			if (values == null || 
				values.Length <= 1 ||
                values[0] == DependencyProperty.UnsetValue ||
                !(values[1] is TickDeepLevelEntity))
			{
				return new SolidColorBrush(normColor);
			}

			// values[0] must hold a boxed double, or this unboxing cast throws.
			var close = (double)values[0];
            var tickEntry = values[1] as TickDeepLevelEntity;
            // When TickRiceUsePreClosePrice is true, preClosePrice is used; when false,
            // preSettlePrice is used. The setting is read on every call, so a change applies to
            // the next conversion.
            bool isFuture = SysGlobals.GlSysSettings.SysBaseSettings.SysQuoteSettings.TickRiceUsePreClosePrice;
            var base_value = isFuture ? tickEntry.Tick.preClosePrice : tickEntry.Tick.preSettlePrice;
			// This compares raw doubles with no rounding. For example, with a reference of 100, a
			// close of 101 is red, 99 is green, and 100 keeps the default.
			if (close > base_value)
			{
				normColor = redColor;
			}
			else if (close < base_value)
			{
				normColor = greenColor;
			}
			
			return new System.Windows.Media.SolidColorBrush(normColor);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion

	}
}
