// Stand-in for the third-party SciChart v3 WPF chart library: the series values a chart
// modifier shows.
using System.Collections.ObjectModel;

namespace Abt.Controls.SciChart
{
    public class ChartDataObject
    {
        private readonly ObservableCollection<SeriesInfo> seriesInfo = new ObservableCollection<SeriesInfo>();

        /// <summary>
        /// One entry per series under the cursor.
        /// </summary>
        public ObservableCollection<SeriesInfo> SeriesInfo
        {
            get { return seriesInfo; }
        }
    }
}
