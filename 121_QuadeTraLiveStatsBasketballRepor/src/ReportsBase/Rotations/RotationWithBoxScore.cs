/*
 * Pairs one rotation interval (its players and start and end times) with the box score for that
 * interval. It also derives an order-independent id for the set of players, which the generator
 * uses to group repeated stints of the same lineup.
 */
using System.Collections;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public class RotationWithBoxScore
{
    public IEnumerable<long> PlayerIds { get; }
    public BoxScore.Model.BoxScore BoxScore { get; }

    public int RotationId { get; }

    public GameTime? From { get; }
    public GameTime? To { get; }

    public RotationWithBoxScore(RotationIntervalWithSub rotationInterval, BoxScore.Model.BoxScore boxScore)
    {
        PlayerIds = rotationInterval.PlayerIds;
        From = rotationInterval.From;
        To = rotationInterval.To;
        BoxScore = boxScore;
        // Sorting the ids first makes the structural hash depend only on which players are in the
        // set. For example, {7, 3, 12} and {12, 7, 3} both hash the array [3, 7, 12] and get the
        // same RotationId.
        RotationId = ((IStructuralEquatable)PlayerIds.OrderBy(id => id).ToArray()).GetHashCode(EqualityComparer<long>.Default);
    }
}
