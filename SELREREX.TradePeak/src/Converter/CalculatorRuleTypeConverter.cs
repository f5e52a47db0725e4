/*
 * Converts CalculatorRuleType values to their resource display texts and back for WPF bindings.
 * Both directions use one table per instance: Convert indexes it by enum value, and ConvertBack
 * searches it by text and returns CR_Unknown when nothing matches. A null value returns null in
 * either direction.
 */
namespace SELREREX.TradePeak.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Data;
    using SELREREX.TradePeak.Properties;
    using CppBllWrapper.FutureBiz;

    /// <summary>
    /// 回显数量转手数
    /// </summary>
    public class CalculatorRuleTypeConverter : IValueConverter
    {
        /// <summary>
        /// This is an instance field, so each converter object builds its own copy and reads the
        /// texts from Resources when the object is created.
        /// </summary>
        private Dictionary<CalculatorRuleType, string> calculatorRuleTypeMap = new Dictionary<CalculatorRuleType, string>()
        {
            { CalculatorRuleType.CR_NumToLever, Resources.CalculatorRuleTypeNumToLever},
            { CalculatorRuleType.CR_LeverToNum, Resources.CalculatorRuleTypeLeverToNum},
            { CalculatorRuleType.CR_Unknown, Resources.CalculatorRuleTypeUnknown},
        };
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Only the three mapped values convert. Any other CalculatorRuleType throws
            // KeyNotFoundException at the lookup, and a value that is not this enum fails the
            // cast.
            var type = (CalculatorRuleType)value;

            return calculatorRuleTypeMap[type];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var strValue = value as string;
            // The table is searched linearly by exact text. For example, the text stored for
            // CR_LeverToNum gives back CR_LeverToNum, while an unrecognised string leaves
            // CR_Unknown.
            var resultEnum = calculatorRuleTypeMap.Where(x => x.Value == strValue);
            CalculatorRuleType ruleType = CalculatorRuleType.CR_Unknown;

            foreach (var item in resultEnum)
            {
                ruleType = item.Key;
            }

            return ruleType;
        }
    }
}
