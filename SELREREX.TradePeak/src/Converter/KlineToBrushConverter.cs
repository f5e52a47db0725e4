/*
 * Picks a brush for K-line tooltip text from application colour resources, depending on whether
 * the bar's open price is above its close. The colours are read from Application.Current.Resources
 * on every call, so a changed resource takes effect on the next conversion. The conversion is
 * one-way: ConvertBack throws NotSupportedException.
 */
namespace SELREREX.TradePeak.Converter
{
	using System;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media;

    using SELREREX.TradePeak.Common;
    using SELREREX.TradePeak.Entity;
    using SELREREX.TradePeak.ViewModels.Common;

	/// <summary>
	/// K线提示信息颜色转换
	/// </summary>
	public class KlineToBrushConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            // If a resource under one of these keys is missing or is not a Color, the unboxing
            // cast throws.
            Color normColor = (Color)Application.Current.Resources["UpWickColor"];
            Color redColor = (Color)Application.Current.Resources["UpWickColor"];
            Color greenColor = (Color)Application.Current.Resources["DownWickColor"];

			// Null, unset or non-TooltipObject values, such as before data is bound, get a brush
			// in the UpWickColor colour.
			if (value == null ||
                value == DependencyProperty.UnsetValue ||
                !(value is TooltipObject))
			{
				return new SolidColorBrush(normColor);
			}

            var tooltipObj = (TooltipObject)value;
            // When open is above close, the UpWickColor resource is used. When open equals or is
            // below close, DownWickColor is used; for example, open 10 and close 12 gives
            // DownWickColor.
            if (tooltipObj.Open > tooltipObj.Close)
            {
                normColor = redColor;
            }
            else
            {
                normColor = greenColor;
            }
    		
			return new System.Windows.Media.SolidColorBrush(normColor);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
