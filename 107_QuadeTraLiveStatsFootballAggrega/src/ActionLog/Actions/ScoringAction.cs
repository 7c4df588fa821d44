// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    /// <summary>
    /// A goal or a penalty. GoalForTeam is the side the goal counts against; the point goes to its
    /// opponent.
    /// </summary>
    public abstract class ScoringAction : Action
    {
        protected ScoringAction(int id, Phase phase, TimeSpan time)
            : base(id, phase, time)
        {
        }

        public TeamId GoalForTeam { get; set; }

        public TeamPlayer Scorer { get; set; }

        public TeamPlayer Assist { get; set; }

        public TeamPlayer SecondAssist { get; set; }

        public string Description { get; set; }

        public abstract bool IsSuccessful { get; }

        /// <summary>
        /// An own goal is scored by a player of the side the goal counts against.
        /// </summary>
        public bool IsOwnGoal() => Scorer != null && Scorer.TeamId == GoalForTeam;
    }
}
