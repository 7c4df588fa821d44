/*
 * One lineup stretch for a team between two game times, with the substitution IDs at each end. As
 * built by RotationsCalculator, the first interval has no FromSubId, and the last has null To and
 * ToSubId.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    public class RotationIntervalWithSub
    {
        public IEnumerable<long> PlayerIds { get; }
        
        public GameTime From { get; }
        
        public int? FromSubId { get; }
        
        public GameTime To { get; }
        
        public int? ToSubId { get; }

        public RotationIntervalWithSub(IEnumerable<long> playerIds, GameTime from, int? fromSubId, GameTime to, int? toSubId)
        {
            PlayerIds = playerIds;
            From = from;
            FromSubId = fromSubId;
            To = to;
            ToSubId = toSubId;
        }
    }
}
