/*
 * Holds the theme section of the appearance settings; the constructor creates a default
 * ThemeSettings, and the setter replaces it without any notification.
 */
namespace SELREREX.TradePeak.Models
{
    public class FacadeSettings
    {
        private ThemeSettings systhemeSettings;

        public FacadeSettings()
        {
            systhemeSettings = new ThemeSettings();
        }

        public ThemeSettings SysThemeSettings
        {
            get
            {
                return systhemeSettings;
            }
            set
            {
                systhemeSettings = value;
            }
        }

    }
}
