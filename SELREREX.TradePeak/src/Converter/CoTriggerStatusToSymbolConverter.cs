/*
 * Turns a boolean trigger flag into the comparison symbol shown in the UI: true gives "≥", false
 * gives "≤", and null gives an empty string.
 */
using System;
using System.Windows.Data;

namespace SELREREX.TradePeak.Converter
{
    /// <summary>
    ///  转换条件单触发方向
    /// </summary>
    public class CoTriggerStatusToSymbolConverter : IValueConverter
    {
        public object Convert(object value, Type typeTarge, object param, System.Globalization.CultureInfo culture)
        {
            string conditionSymbol = string.Empty;

            if (value != null)
            {
                // A non-null value that is not a boxed bool throws InvalidCastException here, and
                // ConvertBack always throws NotSupportedException.
                bool data = (bool)value;
                conditionSymbol = data ? "≥" : "≤";
            }

            return conditionSymbol;
        }

        public object ConvertBack(object value, Type typeTarge, object param, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
