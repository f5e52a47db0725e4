/*
 * Stores the selected theme type, which a new instance sets to ThemeType.Default.
 */
using SELREREX.TradePeak.Common;


namespace SELREREX.TradePeak.Models
{
    public class ThemeSettings
    {
        public ThemeSettings()
        {
            this.SysThemeType = ThemeType.Default;
        }

        public ThemeType SysThemeType { get; set; }
    }
}
