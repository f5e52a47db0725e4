/*
 * Maps OrderStatus values to their resource texts for display and back. A static table with eight
 * entries serves both directions: Convert indexes it, and ConvertBack searches it by text and
 * falls back to UnknownOS. A null value returns null in either direction.
 */
namespace SELREREX.TradePeak.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CppBllWrapper.FutureBiz;
    using System.Windows.Data;
    using SELREREX.TradePeak.Properties;


    public class OrderStatusConverter : IValueConverter
    {
        /// <summary>
        /// The table is shared and built once. Its texts must be distinct for ConvertBack to return
        /// the intended status.
        /// </summary>
        private static Dictionary<OrderStatus, string> TBOrderStatusMap = new Dictionary<OrderStatus,string>()
        {   
            { OrderStatus.Uncommitted,Resources.Uncommitted},
            { OrderStatus.Unfilled,Resources.Unfilled},
            { OrderStatus.Filled,Resources.Filled},
            { OrderStatus.PartiallyFilled,Resources.PartiallyFilled},
            { OrderStatus.PartiallyCancelled,Resources.PartiallyCancelled},
            { OrderStatus.Cancelled,Resources.Cancelled},
            { OrderStatus.UnknownOS,Resources.UnknownStatus},
            { OrderStatus.SysCancelled, Resources.SysCancelled}
        };
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Any OrderStatus outside these eight keys throws KeyNotFoundException at the lookup,
            // and a value of another type fails the cast.
            var orderStatus = (OrderStatus)value;

            return TBOrderStatusMap[orderStatus];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var strValue = value as string;
            // Every entry is scanned. A non-string value becomes null and finds no match unless
            // some resource text is null, which leaves UnknownOS.
            var resultEnum = TBOrderStatusMap.Where(x => x.Value == strValue);
            OrderStatus orderStatus = OrderStatus.UnknownOS;

            foreach (var item in resultEnum)
            {
                orderStatus = item.Key;
            }

            return orderStatus;
        }
    }
}
