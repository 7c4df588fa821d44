/*
 * Describes a lineup that stayed unchanged between two game times, with the substitution ids at
 * each end. The player ids are stored as given, not copied.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model
{
    public class RotationIntervalWithSub
    {
        public IEnumerable<int> PlayerIds { get; }

        public GameTime From { get; }

        public int? FromSubId { get; }

        public GameTime To { get; }

        public int? ToSubId { get; }

        public RotationIntervalWithSub(IEnumerable<int> playerIds, GameTime from, int? fromSubId, GameTime to, int? toSubId)
        {
            PlayerIds = playerIds;
            From = from;
            FromSubId = fromSubId;
            To = to;
            ToSubId = toSubId;
        }
    }
}
