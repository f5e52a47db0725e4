/*
 * Maps each PlaceOrderRuleType to a short literal unit label and maps a label back to a rule.
 * Convert indexes a table held per instance. ConvertBack searches the same table by label and
 * falls back to PO_Unknown. Because several rules share a label, a label does not always identify
 * one rule.
 */
namespace SELREREX.TradePeak.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Data;
    using SELREREX.TradePeak.Properties;
    using CppBllWrapper.FutureBiz;

    public class PlaceOrderRuleTypeToUnitConverter : IValueConverter
    {
        /// <summary>
        /// Two pairs share labels: PO_UserDefVolume and PO_FixedOriginal both use "手", and
        /// PO_FixedAmount and PO_MarketValue both use "元".
        /// </summary>
        private Dictionary<PlaceOrderRuleType, string> placeOrderRuleTypeMap = new Dictionary<PlaceOrderRuleType, string>()
        {
            { PlaceOrderRuleType.PO_UserDefVolume, "手"},
            { PlaceOrderRuleType.PO_FixedCapitalRatio, "%"},
            { PlaceOrderRuleType.PO_FixedAmount, "元"},
            { PlaceOrderRuleType.PO_FixedOriginal, "手"},
            { PlaceOrderRuleType.PO_MarketValue, "元"},
            { PlaceOrderRuleType.PO_Lever, "倍"},
            { PlaceOrderRuleType.PO_Unknown, ""},
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // A value of another type fails the cast, and a rule outside the seven keys throws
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
            // With shared labels, the loop keeps whichever matching key is enumerated last, so "元"
            // cannot tell PO_FixedAmount from PO_MarketValue. Unmatched text returns PO_Unknown.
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
