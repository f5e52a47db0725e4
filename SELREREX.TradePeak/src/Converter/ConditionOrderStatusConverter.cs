/*
 * Turns ConditionOrderStatus values into resource display texts for bindings, and turns such a
 * text back into the status. One static table shared by all instances holds the mapping: Convert
 * indexes it directly, and ConvertBack filters it by text and defaults to COS_Unknown.
 */
namespace SELREREX.TradePeak.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Data;
    using CppBllWrapper;
    using SELREREX.TradePeak.Properties;

    public class ConditionOrderStatusConverter : IValueConverter
    {
        /// <summary>
        /// Holds four entries and is created once for the type, keeping the resource strings as
        /// they were at that moment.
        /// </summary>
        private static Dictionary<ConditionOrderStatus, string> TBCOrderStatusMap = new Dictionary<ConditionOrderStatus, string>()
        {   
            { ConditionOrderStatus.COS_Activate,Resources.CoActivate},
            { ConditionOrderStatus.COS_Completed,Resources.CoCompleted},
            { ConditionOrderStatus.COS_Cancelled,Resources.CoCancelled},
            { ConditionOrderStatus.COS_Unknown,Resources.CoUnknown},
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // This throws on a value that is not a ConditionOrderStatus (at the cast) or on a
            // status outside the four keys (at the indexer).
            var orderStatus = (ConditionOrderStatus)value;

            return TBCOrderStatusMap[orderStatus];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var strValue = value as string;
            var resultEnum = TBCOrderStatusMap.Where(x => x.Value == strValue);
            ConditionOrderStatus orderStatus = ConditionOrderStatus.COS_Unknown;

            // If texts repeat, the last matching entry wins. When nothing matches, COS_Unknown
            // remains; this also covers a non-string value, which the as-cast turned into null.
            foreach (var item in resultEnum)
            {
                orderStatus = item.Key;
            }

            return orderStatus;
        }
    }
}
