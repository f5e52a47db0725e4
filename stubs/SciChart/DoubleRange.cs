// Stand-in for the third-party SciChart v3 WPF chart library: a range of doubles (an axis
// GrowBy: the fractions of room added below and above the data).

namespace Abt.Controls.SciChart
{
    public class DoubleRange : IRange
    {
        public DoubleRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; private set; }

        public double Max { get; private set; }

        public double Diff
        {
            get { return Max - Min; }
        }

        public override bool Equals(object obj)
        {
            DoubleRange other = obj as DoubleRange;
            return other != null && other.Min == Min && other.Max == Max;
        }

        public override int GetHashCode()
        {
            return Min.GetHashCode() ^ (Max.GetHashCode() * 397);
        }
    }
}
