/*
 * Converts between an enum value and a flag telling whether that value equals the enum name given
 * as the parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SELREREX.TradePeak.Converter
{
    /// <summary>
    /// 判断枚举值是否与参数匹配并转换为布尔值的转换器
    /// </summary>
    public class EnumMatchToBooleanConverter : IValueConverter
    {
        #region Implementation of IValueConverter
        
      

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isMatch = false; // Initialize to false

            // 当VM传递过来的值为空，或者参数为null时，返回false
            if (value == null || parameter == null)
                return false;
            // value出来的结果为当前选择集合中选中的项目，parameter表示该UI项面板绑定枚举时的枚举项，可根据项目记录取得
            var checkValue = value.ToString();
            var targetValue = parameter.ToString();
            // Compares string forms ignoring case, so an enum value named Long and the parameter
            // "long" give true.
            isMatch = checkValue.Equals(targetValue, StringComparison.InvariantCultureIgnoreCase);

            return isMatch;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;
            if (value == null || parameter == null){
                return null;
            }
            // value must be a boxed bool here, or the cast throws.
            var useValue = (bool)value;
            var targetValue = parameter.ToString();
            // Only true yields an enum value, and false returns null. Enum.Parse matches
            // case-sensitively and throws ArgumentException when the parameter names no member of
            // targetType.
            if (useValue)
                result = Enum.Parse(targetType, targetValue);

            return result;
        }

        #endregion
    }

}
