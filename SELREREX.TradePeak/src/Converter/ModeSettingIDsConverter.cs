/*
 * Maps a mode setting ID to its Chinese display label, Mode1 through Mode6 becoming 模式一 through
 * 模式六; conversion back is not supported.
 */
using System;
using System.Windows.Data;

using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;

namespace SELREREX.TradePeak.Converter
{
    public class ModeSettingIDsConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            string retValue = string.Empty;
            ModeSettingIDs id;
            // The value is parsed from its text, and a null value throws at ToString. If parsing
            // fails, id holds the enum's default value, which goes through the same switch.
            Enum.TryParse<ModeSettingIDs>(value.ToString(), out id);
            switch (id)
            {
                case ModeSettingIDs.Mode1:
                    retValue = "模式一";
                    break;
                case ModeSettingIDs.Mode2:
                    retValue = "模式二";
                    break;
                case ModeSettingIDs.Mode3:
                    retValue = "模式三";
                    break;
                case ModeSettingIDs.Mode4:
                    retValue = "模式四";
                    break;
                case ModeSettingIDs.Mode5:
                    retValue = "模式五";
                    break;
                case ModeSettingIDs.Mode6:
                    retValue = "模式六";                
                    break;
                // IDs outside the six listed modes return an empty string.
                default:
                    break;
            }

            return retValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
