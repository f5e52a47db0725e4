// Stand-in for the third-party SciChart v3 WPF chart library: the result of a series hit test.
namespace Abt.Controls.SciChart
{
    public struct HitTestInfo
    {
        public bool IsVerticalHit
        {
            get { return false; }
        }

        /// <summary>
        /// True when nothing was hit: always, as the stand-in draws nothing.
        /// </summary>
        public bool IsEmpty()
        {
            return true;
        }
    }
}
