// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class PenaltyShootoutKick : Action
    {
        public PenaltyShootoutKick(int id, Phase phase, TimeSpan time, TeamId team, int? playerId)
            : base(id, phase, time)
        {
            Team = team;
            PlayerId = playerId;
        }

        public TeamId Team { get; set; }

        public int? PlayerId { get; set; }

        public PenaltyOutcome? Outcome { get; set; }

        public ShotOutcomeZone? Section { get; set; }

        public bool WasSaved { get; set; }

        public int RetakeCount { get; set; }

        public string Description { get; set; }
    }
}
