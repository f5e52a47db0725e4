using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Converter
{
    /// <summary>
    /// 委托状态转换为是否可撤单
    /// </summary>
    [ValueConversion(typeof(OrderStatus), typeof(bool))]
    public class OrderStatusToEnableCancelConverter : IValueConverter
    {
        /// <summary>
        /// The finished statuses, for which no cancel can be sent (the callers skip an order whose
        /// status is in this set).
        /// </summary>
        public static readonly HashSet<OrderStatus> FinishedStatus = new HashSet<OrderStatus>
        {
            OrderStatus.Filled,
            OrderStatus.PartiallyCancelled,
            OrderStatus.Cancelled,
            OrderStatus.SysCancelled
        };

        /// <summary>
        /// True when the order can still be cancelled.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is OrderStatus))
            {
                return false;
            }
            return !FinishedStatus.Contains((OrderStatus)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
