/*
 * Pairs a rotation interval (its players and time span) with the box score for it. It derives a
 * RotationId from the player set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    public class RotationWithBoxScore
    {
        public IEnumerable<int> PlayerIds { get; }
        public Altavel.BoxScore.Model.BoxScore BoxScore { get; }
        public int RotationId { get; }
        public GameTime From { get; }
        public GameTime To { get; }

        public RotationWithBoxScore(RotationIntervalWithSub rotationInterval, Altavel.BoxScore.Model.BoxScore boxScore)
        {
            PlayerIds = rotationInterval.PlayerIds;
            From = rotationInterval.From;
            To = rotationInterval.To;
            BoxScore = boxScore;
            // Ids are sorted before a structural hash with the default int comparer, so the same
            // players in any order give the same id; as a hash, different sets can still share a
            // value.
            RotationId = ((IStructuralEquatable)PlayerIds.OrderBy(id => id).ToArray()).GetHashCode(EqualityComparer<int>.Default);
        }
    }
}
