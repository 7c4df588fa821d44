/*
 * Orders players by SortableShirtNumber. A null player sorts before any player, and the same
 * reference, including two nulls, compares equal, so sorting with it puts null entries first.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

public sealed class PlayerShirtNumberComparer : IComparer<PlayerModel>
{
    public int Compare(PlayerModel x, PlayerModel y)
    {
        if (ReferenceEquals(x, y))
        {
            return 0;
        }

        if (ReferenceEquals(x, null))
        {
            return -1;
        }

        if (ReferenceEquals(y, null))
        {
            return 1;
        }

        return x.SortableShirtNumber.CompareTo(y.SortableShirtNumber);
    }
}
