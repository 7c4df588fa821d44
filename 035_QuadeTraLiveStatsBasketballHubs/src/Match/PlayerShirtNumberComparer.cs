/*
 * Orders players by SortableShirtNumber, for sorting APIs that take either the generic or the
 * non-generic comparer.
 */
using System.Collections;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    internal class PlayerShirtNumberComparer : IComparer<PlayerViewModel>, IComparer
    {
        public int Compare(PlayerViewModel x, PlayerViewModel y)
        {
            if (ReferenceEquals(x, y)) return 0;
            // Null players sort before any non-null player, and two nulls count as equal.
            if (ReferenceEquals(x, null)) return -1;
            if (ReferenceEquals(y, null)) return 1;
            return x.SortableShirtNumber.CompareTo(y.SortableShirtNumber);
        }

        /// <summary>
        /// Casts both arguments, so anything other than a PlayerViewModel or null throws
        /// InvalidCastException.
        /// </summary>
        public int Compare(object x, object y) => Compare((PlayerViewModel)x, (PlayerViewModel)y);
    }
}
