// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class Goal : ScoringAction, IInGameShot
    {
        public Goal(int id, Phase phase, TimeSpan time)
            : base(id, phase, time)
        {
        }

        public GoalScoringBodyPart? ScoringBodyPart { get; set; }

        public Location ShotTakenFrom { get; set; }

        public GoalNetSection? GoalNetSection { get; set; }

        public Location LocationWithinGoalNetSection { get; set; }

        public override bool IsSuccessful => true;

        TeamId IInGameShot.TeamId => GoalForTeam.Opponent();

        TeamPlayer IInGameShot.Shooter => Scorer;

        bool IInGameShot.IsShotFromPenaltyAction => false;

        bool IInGameShot.ResultsInGoal => true;

        ShotOutcome? IInGameShot.Outcome => ShotOutcome.OnTarget;

        ShotOutcomeZone? IInGameShot.OutcomeZone => GoalNetSection.HasValue ? (ShotOutcomeZone)(int)GoalNetSection.Value : null;

        Location IInGameShot.LocationWithinOutcomeZone => LocationWithinGoalNetSection;

        bool ICanBeSaved.WasSaved => false;
    }
}
