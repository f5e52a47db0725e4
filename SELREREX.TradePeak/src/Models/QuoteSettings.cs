/*
 * Holds one quote flag, a boolean that defaults to false.
 */
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.Models
{
    public class QuoteSettings
    {
        public bool TickRiceUsePreClosePrice { get; set; }
    }
}
