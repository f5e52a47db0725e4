// Stand-in for the third-party SciChart v3 WPF chart library: a range of point indexes.

namespace Abt.Controls.SciChart
{
    /// <summary>
    /// Min and Max are data indexes; two ranges with the same ends are equal.
    /// </summary>
    public class IndexRange : IRange
    {
        public IndexRange(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; private set; }

        public int Max { get; private set; }

        public int Diff
        {
            get { return Max - Min; }
        }

        public override bool Equals(object obj)
        {
            IndexRange other = obj as IndexRange;
            return other != null && other.Min == Min && other.Max == Max;
        }

        public override int GetHashCode()
        {
            return Min.GetHashCode() ^ (Max.GetHashCode() * 397);
        }
    }
}
