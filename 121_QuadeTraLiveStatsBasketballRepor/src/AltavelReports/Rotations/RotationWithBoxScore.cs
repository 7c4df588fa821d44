/*
 * Pairs one rotation interval's players and time range with the box score for that interval.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public class RotationWithBoxScore
    {
        public IEnumerable<int> PlayerIds { get; }
        public BoxScore.Model.BoxScore BoxScore { get; }
        public int RotationId { get; }
        public GameTime From { get; }
        public GameTime To { get; }

        public RotationWithBoxScore(RotationIntervalWithSub rotationInterval, BoxScore.Model.BoxScore boxScore)
        {
            this.PlayerIds = rotationInterval.PlayerIds;
            this.From = rotationInterval.From;
            this.To = rotationInterval.To;
            this.BoxScore = boxScore;
            // Ids are sorted before hashing, so players 12, 4, 7 and players 7, 12, 4 get the same
            // RotationId. Different sets can still share a hash.
            this.RotationId = ((IStructuralEquatable)PlayerIds.OrderBy(id => id).ToArray()).GetHashCode(EqualityComparer<int>.Default);
        }
    }
}
