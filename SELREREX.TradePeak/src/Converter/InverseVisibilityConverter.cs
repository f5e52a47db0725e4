/*
 * Inverts a Visibility in both binding directions and rejects any other target type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SELREREX.TradePeak.Converter
{
    /// <summary>
    /// 反向显示转换类，将显示变成隐藏
    /// </summary>
    [ValueConversion(typeof (Visibility), typeof (Visibility))]
    public class InverseVisibilityConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(Visibility))
            {
                // Hidden and Collapsed both become Visible, so the mapping does not round-trip:
                // Hidden becomes Visible, which converts back to Collapsed.
                return ((Visibility)value) == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }

            throw new InvalidOperationException("The target must be a Visibility");
        }
      

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(Visibility))
            {
                // Uses the same mapping as Convert; value must be a Visibility, or the unboxing
                // cast throws.
                return ((Visibility)value) == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }

            throw new InvalidOperationException("The target must be a Visibility");
        }
        #endregion
    }
}
