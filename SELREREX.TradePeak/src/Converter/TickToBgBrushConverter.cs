/*
 * Chooses a background brush for a quoted price: the red resource when the price equals the tick's
 * upper limit, the green one when it equals the lower limit, and transparent otherwise. It is a
 * multi-binding converter that takes the price as values[0] and a TickDeepLevelEntity as
 * values[1]. The colours are read from application resources on every call, and ConvertBack throws
 * NotSupportedException.
 */
namespace SELREREX.TradePeak.Converter
{
	using System;
    using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media;

	using SELREREX.TradePeak.Entity;
    using SELREREX.TradePeak.Properties;

	/// <summary>
	/// 涨跌停背景颜色转换
	/// </summary>
	public class TickToBgBrushConverter : IMultiValueConverter
	{
		#region 实现IMultiValueConverter
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			Color normColor = Colors.Transparent;
			Color redColor = (Color)Application.Current.Resources["ColorDefaultQuoteBgRed"];
            Color greenColor = (Color)Application.Current.Resources["ColorDefaultQuoteBgGreen"];
			
			// Fewer than two inputs, an unset price, or a second input that is not a
			// TickDeepLevelEntity all fall back to the transparent brush.
			if (values == null || 
				values.Length <= 1 ||
                values[0] == DependencyProperty.UnsetValue ||
				!(values[1] is TickDeepLevelEntity) ||
				values[1] == DependencyProperty.UnsetValue)
			{
				return new SolidColorBrush(normColor);
			}

			// values[0] must hold a boxed double; a boxed int or decimal makes this unboxing cast
			// throw.
			var close = (double)values[0];
			var tickEntry = values[1] as TickDeepLevelEntity;
			// The price and both limits all pass through tickEntry.GetRound, so the equality tests
			// below compare values in the same form.
			close = tickEntry.GetRound(close);
			// A price of 0 keeps the transparent brush, even if a limit is also 0.
			if (!close.Equals(0))
			{
				// The upper limit is tested first, so if both limits are equal and the price
				// matches them, the red background wins.
				if (close.Equals(tickEntry.GetRound(tickEntry.Tick.upperLimit)))
				{
					normColor = redColor;
				}
				else if (close.Equals(tickEntry.GetRound(tickEntry.Tick.lowerLimit)))
				{
					normColor = greenColor;
				}
			}
			return new SolidColorBrush(normColor);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
