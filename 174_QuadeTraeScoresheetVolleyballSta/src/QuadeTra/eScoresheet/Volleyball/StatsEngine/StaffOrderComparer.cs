/*
 * Orders nullable ints ascending and puts nulls after every value, so 3, null, 1 sorts to 1, 3,
 * null.
 */
using System.Collections.Generic;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine
{
    internal class StaffOrderComparer : IComparer<int?>
    {
        public static StaffOrderComparer Instance { get; } = new StaffOrderComparer();

        public int Compare(int? x, int? y)
        {
            if (x.HasValue)
            {
                if (!y.HasValue)
                {
                    return -1;
                }

                return x.Value.CompareTo(y.Value);
            }

            // Two nulls compare as equal.
            if (!y.HasValue)
            {
                return 0;
            }

            return 1;
        }
    }
}
