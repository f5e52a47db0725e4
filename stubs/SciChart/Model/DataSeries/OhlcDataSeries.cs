// Stand-in for the third-party SciChart v3 WPF chart library: a series of open-high-low-close
// bars.
using System;
using System.Collections.Generic;

namespace Abt.Controls.SciChart.Model.DataSeries
{
    /// <summary>
    /// Keeps its bars in parallel lists, in the order they were appended.
    /// </summary>
    public class OhlcDataSeries<TX, TY> : IDataSeries
        where TX : IComparable
        where TY : IComparable
    {
        internal readonly List<TX> XValues = new List<TX>();

        internal readonly List<TY> OpenValues = new List<TY>();

        internal readonly List<TY> HighValues = new List<TY>();

        internal readonly List<TY> LowValues = new List<TY>();

        internal readonly List<TY> CloseValues = new List<TY>();

        public string SeriesName { get; set; }

        public void Append(TX x, TY open, TY high, TY low, TY close)
        {
            XValues.Add(x);
            OpenValues.Add(open);
            HighValues.Add(high);
            LowValues.Add(low);
            CloseValues.Add(close);
        }

        /// <summary>
        /// Sets the bar whose X equals x (the last such bar). Nothing happens when there is none.
        /// </summary>
        public void Update(TX x, TY open, TY high, TY low, TY close)
        {
            int index = XValues.FindLastIndex(value => value.CompareTo(x) == 0);
            if (index < 0)
                return;
            OpenValues[index] = open;
            HighValues[index] = high;
            LowValues[index] = low;
            CloseValues[index] = close;
        }

        public void Clear()
        {
            XValues.Clear();
            OpenValues.Clear();
            HighValues.Clear();
            LowValues.Clear();
            CloseValues.Clear();
        }
    }
}
