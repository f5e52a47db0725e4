/*
 * Converts ExchangePlace values to exchange display names and back. Three names come from
 * Resources and three are literal strings, all held in one table per instance. Convert indexes the
 * table, and ConvertBack searches it by name and returns EpUnknowPlace when nothing matches.
 */
namespace SELREREX.TradePeak.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Data;
    using SELREREX.TradePeak.Properties;
    using CppBllWrapper;


    /// <summary>
    /// 交易所显示转换器
    /// </summary>
    public class ExchangePlaceConverter : IValueConverter
    {
        /// <summary>
        /// Resource texts and literals are mixed here. The names must stay distinct, or ConvertBack
        /// cannot tell exchanges apart, because it keeps the last key that matches.
        /// </summary>
        private Dictionary<ExchangePlace, string> TBExchangePlaceMap = new Dictionary<ExchangePlace, string>()
        {
            { ExchangePlace.EpSHSE, Resources.ShSe},
            { ExchangePlace.EpSHFE, Resources.ShFe},
            { ExchangePlace.EpCFFEX, Resources.CffEx},
            { ExchangePlace.EpDCE, "大商所"},
            { ExchangePlace.EpCZCE, "郑商所"},
            { ExchangePlace.EpSZSE, "深交所"},
            { ExchangePlace.EpUnknowPlace, Resources.UnkownExch},
        };
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The cast throws for values of other types, and the indexer throws for any place
            // outside the seven keys.
            var ExchangePlace = (ExchangePlace)value;

            return TBExchangePlaceMap[ExchangePlace];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var strValue = value as string;
            // For example, "郑商所" matches EpCZCE, while a null or unknown string leaves
            // EpUnknowPlace.
            var resultEnum = TBExchangePlaceMap.Where(x => x.Value == strValue);
            ExchangePlace ExchangePlace = ExchangePlace.EpUnknowPlace;

            foreach (var item in resultEnum)
            {
                ExchangePlace = item.Key;
            }

            return ExchangePlace;
        }
    }
}
