/*
 * Converts PlaceOrderRuleType values to resource display texts and back. Convert returns null for
 * null or empty-formatted values, then indexes a table held per instance. ConvertBack scans that
 * table by text and defaults to PO_Unknown. The keys are the same seven rules used by
 * PlaceOrderRuleTypeToUnitConverter.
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
    /// 报单方式转换器
    /// </summary>
    public class PlaceOrderRuleTypeConverter : IValueConverter
    {
        /// <summary>
        /// Seven entries are built for each instance, with their texts read from Resources when the
        /// instance is created.
        /// </summary>
        private Dictionary<PlaceOrderRuleType, string> placeOrderRuleTypeMap = new Dictionary<PlaceOrderRuleType, string>()
        {
            { PlaceOrderRuleType.PO_UserDefVolume, Resources.PlaceOrderRuleTypeUserDefVolume},
            { PlaceOrderRuleType.PO_FixedCapitalRatio, Resources.PlaceOrderRuleTypeFixedCapitalRatio},
            { PlaceOrderRuleType.PO_FixedAmount, Resources.PlaceOrderRuleTypeFixedAmount},
            { PlaceOrderRuleType.PO_FixedOriginal, Resources.PlaceOrderRuleTypeFixedOriginal},
            { PlaceOrderRuleType.PO_MarketValue, Resources.PlaceOrderRuleTypeMarketValue},
            { PlaceOrderRuleType.PO_Lever, Resources.PlaceOrderRuleTypeLever},
            { PlaceOrderRuleType.PO_Unknown, Resources.PlaceOrderRuleTypeUnknown},
        };
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // string.Format with "{0}" renders the value through its ToString. So a null value and
            // any value that formats as an empty string both return null instead of reaching the
            // cast.
            if (value == null || string.IsNullOrEmpty(string.Format("{0}",value)))
            {
                return null;
            }

            // A value of a different type fails this cast, and a rule missing from the map throws
            // KeyNotFoundException at the lookup.
            var type = (PlaceOrderRuleType)value;

            return placeOrderRuleTypeMap[type];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var strValue = value as string;
            // For example, the text stored for PO_Lever gives back PO_Lever, and unmatched text
            // returns PO_Unknown.
            var resultEnum = placeOrderRuleTypeMap.Where(x => x.Value == strValue);
            PlaceOrderRuleType ruleType = PlaceOrderRuleType.PO_Unknown;

            foreach (var item in resultEnum)
            {
                ruleType = item.Key;
            }

            return ruleType;
        }
    }
}
