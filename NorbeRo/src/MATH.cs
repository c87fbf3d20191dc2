using System;

namespace NorbeRo
{
    public static class MATH
    {
        /// <summary>
        /// The length that range start1..end1 shares with range start2..end2; 0 when they are
        /// apart or only touch. E.g. 0..10 and 5..20 share 5.
        /// </summary>
        public static int GetRangeOverlap(int start1, int end1, int start2, int end2)
        {
            int overlap = Math.Min(end1, end2) - Math.Max(start1, start2);
            return Math.Max(overlap, 0);
        }

        /// <summary>
        /// value held within min..max.
        /// </summary>
        public static double LimitDouble(double value, double min, double max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;

            return value;
        }
    }
}
