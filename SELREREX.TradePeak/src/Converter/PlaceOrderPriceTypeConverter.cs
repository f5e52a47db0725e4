/*
 * Converts PlaceOrderPriceType values to Chinese labels and back through one fixed map. Convert
 * looks up the label and returns null for null or empty-text input. ConvertBack finds the key
 * whose label equals the text and falls back to UnknownType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.Converter
{
    /// <summary>
    ///  PlaceOrderPriceType 枚举类型转换器，将枚举值转为文字显示
    /// </summary>
    public class PlaceOrderPriceTypeConverter : IValueConverter
    {
        /// <summary>
        /// UnknownType maps to an empty string, so ConvertBack returns UnknownType for empty text
        /// whether or not a match is found.
        /// </summary>
        private Dictionary<PlaceOrderPriceType, string> placeOrderPriceTypeMap = new Dictionary<PlaceOrderPriceType, string>
        {
            {PlaceOrderPriceType.UpperLimitPrice,"涨停价"},
            {PlaceOrderPriceType.BidOnePrice,"买一价"},
            {PlaceOrderPriceType.LastPrice,"最新价"},
            {PlaceOrderPriceType.AskOnePrice,"卖一价"},
            {PlaceOrderPriceType.LowerLimitPrice,"跌停价"},
            {PlaceOrderPriceType.AppointPrice,"指定价"},
            {PlaceOrderPriceType.OpponentPrice,"对手价"},
            {PlaceOrderPriceType.RestingPrice,"挂单价"},
            {PlaceOrderPriceType.MarketPrice,"市价"},
            {PlaceOrderPriceType.UnknownType,string.Empty}
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || string.IsNullOrEmpty(string.Format("{0}", value)))
            {
                return null;
            }

            // The cast needs a boxed PlaceOrderPriceType, and the indexer throws
            // KeyNotFoundException for a value missing from the map.
            PlaceOrderPriceType placeOrderPriceType = (PlaceOrderPriceType)value;

            return placeOrderPriceTypeMap[placeOrderPriceType];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Non-string input becomes null and matches no label, giving UnknownType.
            string strValue = value as string;

            var fd = placeOrderPriceTypeMap.Where(x => x.Value == strValue);
            var priceType = PlaceOrderPriceType.UnknownType;

            // The labels are all distinct, so at most one entry matches.
            foreach (var item in fd)
            {
                priceType = item.Key;
            }

            return priceType;
        }
    }
}
