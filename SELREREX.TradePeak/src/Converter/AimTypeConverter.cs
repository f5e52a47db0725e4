/*
 * Maps AimType values to display texts from Resources for WPF bindings, and maps such a text back
 * to its AimType. Convert looks the value up in one static table, while ConvertBack scans that
 * same table for a matching text and falls back to AimType.UnknowAim.
 */
namespace SELREREX.TradePeak.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CppBllWrapper.FutureBiz;
    using System.Windows.Data;
    using SELREREX.TradePeak.Properties;


    public class AimTypeConverter : IValueConverter
    {
        /// <summary>
        /// Built once and shared by every instance, so the resource texts are read only when it is
        /// created. The keys must cover every AimType that Convert may receive.
        /// </summary>
        private static Dictionary<AimType, string> TBAimTypeMap = new Dictionary<AimType, string>()
        {   
            { AimType.Hedging,Resources.Hedging},
            { AimType.Speculate,Resources.Speculate},
            { AimType.Arbitrage,Resources.Arbitrage},
            { AimType.MarketMaker,Resources.MarketMaker},
            { AimType.UnknowAim,Resources.UnknownAimType},
        };
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // A boxed value of another type makes this cast throw, and an AimType missing from the
            // map makes the indexer below throw KeyNotFoundException.
            var aimType= (AimType)value;

            return TBAimTypeMap[aimType];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var strValue = value as string;
            // If two entries share a text, the loop keeps the last one enumerated. A non-string
            // value becomes null here and matches only an entry whose text is null, so it normally
            // gives UnknowAim.
            var resultEnum = TBAimTypeMap.Where(x => x.Value == strValue);
            AimType aimType= AimType.UnknowAim;

            foreach (var item in resultEnum)
            {
                aimType= item.Key;
            }

            return aimType;
        }
    }
}
