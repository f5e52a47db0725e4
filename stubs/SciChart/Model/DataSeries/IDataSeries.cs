// Stand-in for the third-party SciChart v3 WPF chart library: the data of a renderable series.

namespace Abt.Controls.SciChart.Model.DataSeries
{
    public interface IDataSeries
    {
        string SeriesName { get; set; }

        /// <summary>
        /// Removes every point.
        /// </summary>
        void Clear();
    }
}
