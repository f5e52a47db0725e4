// Stand-in for the third-party SciChart v3 WPF chart library: what a hit test found on a series.
using System;

namespace Abt.Controls.SciChart
{
    public class SeriesInfo
    {
        public IComparable XValue { get; internal set; }

        public string FormattedXValue { get; internal set; }
    }

    /// <summary>
    /// The info of an X-Y series (line, column).
    /// </summary>
    public class XySeriesInfo : SeriesInfo
    {
    }

    /// <summary>
    /// The info of an OHLC series (candlestick).
    /// </summary>
    public class OhlcSeriesInfo : SeriesInfo
    {
    }
}
