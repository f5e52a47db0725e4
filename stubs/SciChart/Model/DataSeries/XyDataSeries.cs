// Stand-in for the third-party SciChart v3 WPF chart library: a series of X-Y points.
using System;
using System.Collections.Generic;

namespace Abt.Controls.SciChart.Model.DataSeries
{
    /// <summary>
    /// Keeps its points in two parallel lists, in the order they were appended.
    /// </summary>
    public class XyDataSeries<TX, TY> : IDataSeries
        where TX : IComparable
        where TY : IComparable
    {
        internal readonly List<TX> XValues = new List<TX>();

        internal readonly List<TY> YValues = new List<TY>();

        public string SeriesName { get; set; }

        public void Append(TX x, TY y)
        {
            XValues.Add(x);
            YValues.Add(y);
        }

        /// <summary>
        /// Sets the Y of the last point whose X equals x. Nothing happens when there is none.
        /// </summary>
        public void Update(TX x, TY y)
        {
            int index = XValues.FindLastIndex(value => value.CompareTo(x) == 0);
            if (index >= 0)
                YValues[index] = y;
        }

        public void Clear()
        {
            XValues.Clear();
            YValues.Clear();
        }
    }
}
