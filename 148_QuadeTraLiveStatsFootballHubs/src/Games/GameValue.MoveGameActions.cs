/*
 * Two entry points forward to one four-argument MoveGameActions overload and differ only in its
 * last flag: MoveGameActions passes false, while FinishMoveGameActions passes true.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games;

public sealed partial class GameValue : AggregatedValueBase
{
    internal void MoveGameActions(int[] gameActionIdsToMove, int targetId, RelativeOrder direction)
    {
        MoveGameActions(gameActionIdsToMove, targetId, direction, false);
    }

    internal void FinishMoveGameActions(int[] gameActionIdsToMove, int targetId, RelativeOrder direction)
    {
        MoveGameActions(gameActionIdsToMove, targetId, direction, true);
    }
}
