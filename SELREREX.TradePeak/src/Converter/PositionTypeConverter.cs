/*
 * Converts PositionType values to their resource display texts and back. A static three-entry
 * table is indexed by Convert and searched by text in ConvertBack, which returns PtUnknown when no
 * text matches. A null value returns null in either direction.
 */
namespace SELREREX.TradePeak.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CppBllWrapper.FutureBiz;
    using System.Windows.Data;
    using SELREREX.TradePeak.Properties;

    public class PositionTypeConverter : IValueConverter
    {
        /// <summary>
        /// The table is built once and shared by all instances, with the texts read from Resources
        /// at that time.
        /// </summary>
        private static Dictionary<PositionType, string> TBPositionTyepMap = new Dictionary<PositionType,string>()
        {
            {PositionType.PtOpen, Resources.PTOpen},
            {PositionType.PtCover, Resources.PTCover},
            {PositionType.PtUnknown, Resources.UnknownPositionType},
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // The cast throws for a value that is not a PositionType, and the indexer throws for
            // any value other than PtOpen, PtCover or PtUnknown.
            PositionType posotionType = ((PositionType)value);

            return TBPositionTyepMap[posotionType];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var strValue = value as string;
            // Matching is on exact text. A non-string value becomes null and finds no entry unless
            // some text is null, which leaves PtUnknown.
            var resultEnum = TBPositionTyepMap.Where(x => x.Value == strValue);
            PositionType orderStatus = PositionType.PtUnknown;

            foreach (var item in resultEnum)
            {
                orderStatus = item.Key;
            }

            return orderStatus;
        }
    }
}
