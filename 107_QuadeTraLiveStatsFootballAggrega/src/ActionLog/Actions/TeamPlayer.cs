// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class TeamPlayer
    {
        public TeamPlayer(TeamId teamId, int? playerId)
        {
            TeamId = teamId;
            PlayerId = playerId;
        }

        public TeamId TeamId { get; }

        public int? PlayerId { get; }
    }
}
