/*
 * Orders players by their sortable shirt number, puts null before any player, and treats the same
 * reference as equal.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1812")]
    internal class PlayerShirtNumberComparer : IComparer<PlayerViewModel>
    {
        public int Compare(PlayerViewModel x, PlayerViewModel y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }


            // Players with equal shirt numbers compare as 0, so a SortedSet using this comparer
            // keeps only one of them.
            return x.SortableShirtNumber.CompareTo(y.SortableShirtNumber);
        }
    }
}
