/*
 * Formats a numeric quote value for display, and an optional contract in values[1] can set the
 * number of decimal places. values[0] is formatted with one decimal, using F1 for a double and N1
 * for anything parsed as a decimal. Zero and unparsable input give a placeholder, and so do NaN,
 * infinity, MinValue and MaxValue for doubles. The placeholder is "—", or "0" when parameter reads
 * as true. When a contract is given directly or found from a CodeID, and its nPriceExponent is
 * zero or negative, the absolute value of the exponent replaces the single decimal place.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service.Futures;
using System.Windows.Controls;

namespace SELREREX.TradePeak.Converter
{
    public class FormatNumberStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string emptyString = "—";
            object result = emptyString;
            bool isEmptyString = false;

            // Any parameter other than text that parses as true keeps the dash placeholder.
            bool.TryParse(string.Format("{0}", parameter), out isEmptyString);
            if (isEmptyString)
            {
                emptyString = "0";
                result = emptyString;
            }

            if (values.Length <= 0 || values[0] == null)
            {
                return result;
            }

            if (values[0] is double)
            {
                double d = (double)values[0];
                if (!d.Equals(0) && !double.IsNaN(d) && !double.IsInfinity(d)
                    && !d.Equals(double.MinValue) && !d.Equals(double.MaxValue))
                {
                    result = d.ToString("F1");
                }
            }
            else
            {
                decimal dec = 0;
                // A failed parse leaves dec at 0, so unparsable text also shows the placeholder.
                decimal.TryParse(values[0].ToString(), out dec);

                if (dec != 0)
                {
                    result = dec.ToString("N1");
                }
            }

            // 对期货行情小数点后保留实际的点数
            ContractPropertyEntity cpe = null;
            if (values.Length > 1)
            {
                if (values[1] is ContractPropertyEntity)
                {
                    cpe = values[1] as ContractPropertyEntity;
                }
                else if (values[1] is CppBllWrapper.CodeID)
                {
                    cpe = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(
                                ((CppBllWrapper.CodeID)values[1]).code);
                }
            }

            // The placeholder is detected by comparing text, so contract precision is applied only
            // to values that were actually formatted.
            if (result.ToString() != emptyString && cpe != null)
            {
                short pointCount = cpe.ContractProperty.nPriceExponent;
                // Example: nPriceExponent -2 formats 3.456 as "3.46" via F2, while a positive
                // exponent keeps the one-decimal text.
                if (pointCount <= 0)
                {
                    if (values[0] is double)
                    {
                        result = ((double)values[0]).ToString(string.Format("F{0}", System.Math.Abs(pointCount)));
                    }
                    else
                    {
                        // Here values[0] is converted to a decimal before formatting.
                        result = System.Convert.ToDecimal(values[0]).ToString(string.Format("N{0}", System.Math.Abs(pointCount)));
                    }
                }
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
