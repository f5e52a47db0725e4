/*
 * Turns a boolean into a fixed display label chosen by the converter parameter, in one direction
 * only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SELREREX.TradePeak.Converter
{
    public class BooleanToTextConverter : IValueConverter
    {
        #region Implementation of IValueConverter


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // string.Format turns a null parameter into an empty string, so the comparisons below
            // need no null check.
            var param = string.Format("{0}", parameter);

            // Each matching branch casts value to bool, so a non-boolean value throws
            // InvalidCastException there.
            if (parameter == null)
            {
                if((bool)value ==false)
                    return "否";
                return "是";
            }
            // Only finished is matched case-insensitively; UseAssistant and UsePercentOffset must
            // match exactly, and any other parameter returns value unchanged.
            if (param.ToLower().Equals("finished"))
            {
                if ((bool)value == false)
                    return "执行中";
                return "已完成";
            }
            if (param.Equals("UseAssistant"))
            {
                if ((bool)value == false)
                    return "无";
                return "启用";
            }
            if (param.Equals("UsePercentOffset"))
            {
                if ((bool)value == false)
                    return "跳";
                return "%";
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
