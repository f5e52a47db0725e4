/*
 * Shows a trade direction as a fixed Chinese label and parses such a label back. Both methods work
 * from one static table of literal strings rather than resource texts. ConvertBack returns
 * DirectUnknown when the text matches no entry.
 */
namespace SELREREX.TradePeak.Converter
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
    using System.Windows.Controls;

	using SELREREX.TradePeak.Common;

    using CppBllWrapper.FutureBiz;

    /// <summary>
    /// 买卖方向显示转换器
    /// </summary>
    public class DirectConverter : IValueConverter
    {
        /// <summary>
        /// The labels are literals, unlike the Resources-based maps, so changing the resource files
        /// does not change them.
        /// </summary>
        private static Dictionary<Direct, string> TBDirectMap = new Dictionary<Direct, string>() 
        { 

            { Direct.DirectLong,  "买入"},
            { Direct.DirectShort, "卖出"},
            { Direct.DirectUnknown, ""},
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // An unmapped Direct throws KeyNotFoundException, and a value that is not a Direct
            // fails the cast.
            Direct tbDirect = ((Direct)value);

            return TBDirectMap[tbDirect];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            var strValue = value as string;
            // Matching uses exact, case-sensitive string equality; for example, "卖出" yields
            // DirectShort.
            var resultEnum = TBDirectMap.Where(x => x.Value == strValue);
            Direct direct = Direct.DirectUnknown;

            foreach (var item in resultEnum)
            {
                direct = item.Key;
            }

            return direct;
        }
    }
}
