// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    /// <summary>
    /// A free kick awarded to TeamId; the foul, if any, was committed by its opponent.
    /// </summary>
    public sealed class FreeKick : Action, ICausable
    {
        public FreeKick(int id, Phase phase, TimeSpan time, TeamId teamId)
            : base(id, phase, time)
        {
            TeamId = teamId;
        }

        public TeamId TeamId { get; set; }

        public FreeKickReason? Reason { get; set; }

        public int? FoulSufferedPlayer { get; set; }

        public int? FoulCommittedPlayer { get; set; }

        public Action CausedByAction { get; set; }
    }
}
