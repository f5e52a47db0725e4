// Stand-in for the third-party SciChart v3 WPF chart library: the result of a series hit test.
using System;

namespace Abt.Controls.SciChart
{
    public struct HitTestInfo
    {
        private readonly bool isHit;

        internal HitTestInfo(IComparable xValue, bool isVerticalHit)
        {
            isHit = true;
            XValue = xValue;
            IsVerticalHit = isVerticalHit;
        }

        /// <summary>
        /// The X value of the point that was hit.
        /// </summary>
        internal IComparable XValue { get; private set; }

        public bool IsVerticalHit { get; private set; }

        /// <summary>
        /// True when nothing was hit.
        /// </summary>
        public bool IsEmpty()
        {
            return !isHit;
        }
    }
}
