/*
 * Abbreviates large turnover figures with Chinese units. Values above 100,000,000 are shown in 亿
 * with two decimals, values above 10,000 in 万 with no decimals, and anything else through
 * CommonHelper.NumericToEmptyString, which also handles non-double input.
 */
using System;
using System.Windows;
using System.Windows.Data;

using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.Converter
{
    public class TurnOverFormatConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is double))
            {
                return CommonHelper.NumericToEmptyString(value);
            }

            decimal wordI;
            string result;

            double rnd = (double)value;
            if (rnd > 100000000)
            {
                wordI = System.Convert.ToDecimal(rnd / 100000000);
                // Example: 250,000,000 gives "2.50亿", and 56,789 gives "6万" because F0 rounds
                // 5.6789; exactly 100,000,000 falls to the 万 branch as "10000万".
                result = string.Format("{0:F2}亿", wordI);
            }
            else if (rnd > 10000)
            {
                wordI = System.Convert.ToDecimal(rnd / 10000);
                result = string.Format("{0:F0}万", wordI);
            }
            else
            {
                result = CommonHelper.NumericToEmptyString(value).ToString();
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
