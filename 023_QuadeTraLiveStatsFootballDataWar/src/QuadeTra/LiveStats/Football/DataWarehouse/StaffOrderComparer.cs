using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.DataWarehouse
{
    /// <summary>
    /// Orders staff order values ascending, with every numbered entry before the entries that
    /// have none.
    /// </summary>
    internal sealed class StaffOrderComparer : IComparer<int?>
    {
        public static StaffOrderComparer Comparer { get; } = new StaffOrderComparer();

        public int Compare(int? x, int? y)
        {
            if (x.HasValue && y.HasValue)
            {
                return x.Value.CompareTo(y.Value);
            }

            return x.HasValue ? -1 : y.HasValue ? 1 : 0;
        }
    }
}
