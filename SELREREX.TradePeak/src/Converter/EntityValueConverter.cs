/*
 * Looks up one field of a capital account for display. value is the trade ID and parameter is a
 * ColumnParameters that supplies an entity type and a property path. Under a lock on the shared
 * capital list, the converter scans each account with a matching tradeId and reads, by reflection,
 * the property of item.Capital whose name matches the path. Any exception is logged and null is
 * returned, and ConvertBack passes the value through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Reflection;

using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Service;
using SELREREX.Utility.Log;
using SELREREX.TradePeak.Common.DynamicColumns;

namespace SELREREX.TradePeak.Converter
{
    public class EntityValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = null;

            try
            {
                // The lock is held on the list object for the whole scan, which excludes any other
                // code that locks the same object.
                lock (DataManager.Instance.DataCenter.CapitalData.CapitalList)
                {
                    string tradeId = string.Format("{0}", value);
                    string temps = string.Empty;
                    List<CapitalEntity> webTrades = DataManager.Instance.DataCenter.CapitalData.CapitalList;
                    // A parameter that is not a ColumnParameters throws here; the exception is
                    // caught below and the result is null.
                    ColumnParameters parm = (ColumnParameters)parameter;

                    foreach (var item in webTrades)
                    {
                        if (tradeId.Equals(item.Capital.tradeAcccount.tradeId))
                        {
                            PropertyInfo[] pi = parm.EntityType.GetProperties();
                            foreach (var temp in pi)
                            {
                                temps = string.Format("Capital.{0}", temp.Name);
                                // Matching is by suffix: for a property named Name, both
                                // "Capital.Name" and "Row.Capital.Name" match.
                                if (parm.PropertyName.EndsWith(temps))
                                {
                                    // Later matches overwrite earlier ones, so the last matching
                                    // property of the last matching account wins.
                                    result = temp.GetValue(item.Capital);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

    }
}
