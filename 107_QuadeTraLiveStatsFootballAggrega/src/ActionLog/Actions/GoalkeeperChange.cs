// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class GoalkeeperChange : Action
    {
        public GoalkeeperChange(int id, Phase phase, TimeSpan time, TeamId teamId, int newGoalkeeperId, int oldGoalkeeperId)
            : base(id, phase, time)
        {
            TeamId = teamId;
            NewGoalkeeperId = newGoalkeeperId;
            OldGoalkeeperId = oldGoalkeeperId;
        }

        public TeamId TeamId { get; }

        public int NewGoalkeeperId { get; }

        public int OldGoalkeeperId { get; }
    }
}
