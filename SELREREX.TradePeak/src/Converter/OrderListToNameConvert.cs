/*
 * Shows the instrument for a merged order row. A list of PlaceOrderEntity gives its single shared
 * code, or 多商品 when the orders span several codes. Any other value goes to
 * CommonHelper.NumericToEmptyString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using SELREREX.TradePeak.Entity;
using CppBllWrapper.FutureBiz;
using SELREREX.TradePeak.Common;
namespace SELREREX.TradePeak.Converter
{
    /// <summary>
    /// 委托单_撤单中合并单子显示
    /// </summary>
    public class OrderListToNameConvert : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is List<PlaceOrderEntity>))
            {
                return CommonHelper.NumericToEmptyString(value);
            }

            var res = string.Empty;
            List<PlaceOrderEntity> arg = value as List<PlaceOrderEntity>;
            // Distinct is evaluated lazily, so each Count call below enumerates the list again.
            var temp = arg.Select(it => it.PO.detail.codeId.code).Distinct();

            // An empty list has a count of 0 and returns an empty string.
            if (temp.Count() == 1)
            {
                res = arg[0].PO.detail.codeId.code;
            }
            else if (temp.Count() > 1)
            {
                res = "多商品";
            }

            return res;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
