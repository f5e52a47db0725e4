/*
 * Picks a brush colour for a value. A long direction, a long position, true and a positive number
 * get the red colour, and their opposites get the green colour. Anything else gets the direct
 * colour. The three colours are read from the application resources on every call, using the
 * Dark-suffixed keys when the parameter is dark.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Converter
{
    /// <summary>
    /// 将数值转换Brush，配合资源文件使用
    /// </summary>
   public class DataToBrushConverter: IValueConverter
    {
        /// <summary>
        /// 正常
        /// </summary>
        private Color ColorDefaultDirect { get; set; }
        /// <summary>
        /// 红色，正数
        /// </summary>
        private Color ColorDefaultRed { get; set; }
        /// <summary>
        /// 绿色，负数
        /// </summary>
        private Color ColorDefaultGreen { get; set; }

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
              // The parameter comparison ignores case. All six resource keys must hold Color
              // values, because a missing key cannot be unboxed to Color.
              if(string.Format("{0}", parameter).ToLower() == "dark")
              {
                  ColorDefaultDirect = (Color)Application.Current.Resources["ColorDefaultDirectDark"];
                  ColorDefaultRed = (Color)Application.Current.Resources["ColorDefaultRedDark"];
                  ColorDefaultGreen = (Color)Application.Current.Resources["ColorDefaultGreenDark"];
              }
              else
              {
                  ColorDefaultDirect = (Color)Application.Current.Resources["ColorDefaultDirect"];
                  ColorDefaultRed = (Color)Application.Current.Resources["ColorDefaultRed"];
                  ColorDefaultGreen = (Color)Application.Current.Resources["ColorDefaultGreen"];
              }
            // Values that match no rule below keep this colour, including Direct or PositionType
            // values other than Long and Short.
            var result = ColorDefaultDirect;
            //输入方向
            if (value is Direct)
            {
                if ((Direct)value == Direct.Long)
                {
                    result = ColorDefaultRed;
                }
                else if ((Direct)value == Direct.Short)
                {
                    result = ColorDefaultGreen;
                }
            }
                //持仓方向
            else if (value is PositionType)
            {

                if ((PositionType)value == PositionType.Long)
                {
                    result = ColorDefaultRed;
                }
                else if ((PositionType)value == PositionType.Short)
                {
                    result = ColorDefaultGreen;
                }
            }
            else if (value is Boolean)
            {
                if ((Boolean)value)
                {
                    result = ColorDefaultRed;
                }
                else
                {
                    result = ColorDefaultGreen;
                }
            }
            else
            {
                // Any other value is parsed from its string form. "-3.5" gives green and "12"
                // gives red, while "0", null or non-numeric text leave v at 0 and so keep the
                // direct colour.
                decimal v = 0;

                decimal.TryParse(string.Format("{0}", value), out v);
                if (v > 0)
                {
                    result = ColorDefaultRed;
                }
                else if (v < 0)
                {
                    result = ColorDefaultGreen;
                }

            }
            
            // A new brush is created on every call.
            return new SolidColorBrush(result);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
