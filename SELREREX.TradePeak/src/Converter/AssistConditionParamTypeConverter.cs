/*
 * Turns an assist-condition parameter type, given as its name or number, into a short Chinese unit
 * or relation label for WPF binding. The conversion works one way only.
 */
using CppBllWrapper;
using System;
using System.Windows.Data;

namespace SELREREX.TradePeak.Converter
{
    /// <summary>
    /// 辅助条件参数类型值转换器
    /// </summary>
    public class AssistConditionParamTypeConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;
            AssistConditionParamType p = AssistConditionParamType.None;

            // The value is formatted to text first, so null becomes an empty string. On any parse
            // failure, TryParse writes the enum's zero value into p, overriding the None set
            // above. TryParse also accepts numeric text such as "3".
            Enum.TryParse(string.Format("{0}", value), out p);
            string target = string.Format("{0}", parameter);
            AssistConditionParamType parameterE = p;

            // Any type with no case here, including a failed parse that matches none of them,
            // leaves the empty string as the result.
            switch (parameterE)
            {
                case AssistConditionParamType.APointCoverBPoint:
                    result = "元";
                    break;
                case AssistConditionParamType.APointCoverBRate:
                    result = "%";
                    break;
                case AssistConditionParamType.PointEntrust:
                    result = "跳";
                    break;
                case AssistConditionParamType.PointMinite:
                    result = "分";
                    break;
                case AssistConditionParamType.PointSecond:
                    result = "秒";
                    break;
                case AssistConditionParamType.RelationAdd:
                    result = "加";
                    break;
                case AssistConditionParamType.RelationMinus:
                    result = "减";
                    break;
                case AssistConditionParamType.RelationGreat:
                    result = "大于";
                    break;
                case AssistConditionParamType.RelationLess:
                    result = "小于";
                    break;
                case AssistConditionParamType.RelationOption:
                    result = "满足";
                    break;
                case AssistConditionParamType.RelationNone:
                    result = "非";
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings using this converter must be one-way, because writing back from the view
            // throws.
            throw new NotSupportedException();
        }
    }
}
