/*
 * Groups the general, sound, trade and quote settings sections into one container. The constructor
 * fills each section with a fresh default instance. Each section is exposed through a plain
 * get/set property with no checks or change notices, so a caller can swap a whole section, and any
 * value, null included, is stored as given.
 */
namespace SELREREX.TradePeak.Models
{
    public class BaseSettings
    {
        private GeneralSettings sysGeneralSettings;

        private SoundSettings sysSoundSettings;

        private TradeSettings sysTradeSettings;

        private QuoteSettings sysQuoteSettings;


        /// <summary>
        /// Builds every section up front so the getters of a new container return a usable object
        /// until a caller assigns something else.
        /// </summary>
        public BaseSettings()
        {
            sysGeneralSettings = new GeneralSettings();
            sysSoundSettings = new SoundSettings();
            sysTradeSettings = new TradeSettings();
            sysQuoteSettings = new QuoteSettings();
        }

        public GeneralSettings SysGeneralSettins
        {
            get
            {
                return sysGeneralSettings;
            }
            set
            {
                sysGeneralSettings = value;
            }
        }

        public SoundSettings SysSoundSettings
        {
            get
            {
                return sysSoundSettings;
            }
            set
            {
                sysSoundSettings = value;
            }
        }

        public TradeSettings SysTradeSettings
        {
            get
            {
                return sysTradeSettings;
            }
            set
            {
                sysTradeSettings = value;
            }
        }

        public QuoteSettings SysQuoteSettings
        {
            get
            {
                return sysQuoteSettings;
            }
            set
            {
                sysQuoteSettings = value;
            }
        }
    }
}
