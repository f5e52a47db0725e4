/*
 * Holds the values shown in chart hover tooltips. A shared base carries the contract entity and
 * the date and time text. Two subclasses add the figures for candlestick bars and for time-sharing
 * points. Each ClearData resets that subclass's own values to empty strings and zero.
 */
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.ViewModels.Common
{
    public abstract class TimeCodeTooltipBase
    {
        /// <summary>
        /// Neither ClearData override touches this entity, so it keeps its value across a reset.
        /// </summary>
        public ContractPropertyEntity CPEntity { get; set; }

        public string DateInfo { get; set; }
        public string TimeInfo { get; set; }

        public abstract void ClearData();
    }

    public class TooltipObject : TimeCodeTooltipBase
    {
        public double High { get; set; }
        public double Open { get; set; }
        public double Low { get; set; }
        public double Close { get; set; }
        public double Volume { get; set; }
        public double Openint { get; set; }

        public override void ClearData()
        {
            DateInfo = string.Empty;
            TimeInfo = string.Empty;
            High = 0;
            Open = 0;
            Low = 0;
            Close = 0;
            Volume = 0;
            Openint = 0;
        }
    }

    public class TimeSharingTooltipObject : TimeCodeTooltipBase
    {
        public double Price { get; set; }
        public double AvgPrice { get; set; }
        public double OpenInt { get; set; }
        /// <summary>
        /// The fluctuation values are decimal while the other figures are double, so ClearData
        /// resets them with a decimal literal.
        /// </summary>
        public decimal Fluctuation { get; set; }
        public decimal FluctuationSpread { get; set; }
        public double Volume { get; set; }

        public override void ClearData()
        {
            DateInfo = string.Empty;
            TimeInfo = string.Empty;
            Price = 0;
            AvgPrice = 0;
            OpenInt = 0;
            Fluctuation = 0.0M;
            FluctuationSpread = 0.0M;
            Volume = 0;
        }
    }
}
