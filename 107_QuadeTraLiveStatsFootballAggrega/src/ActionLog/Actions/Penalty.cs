// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class Penalty : ScoringAction, ICausable, IInGameShot
    {
        public Penalty(int id, Phase phase, TimeSpan time, TeamId penaltyAwardedTeam)
            : base(id, phase, time)
        {
            // Goes through the setter below, so the constructor stores the awarded team's opponent
            // in GoalForTeam.
            PenaltyAwardedTeam = penaltyAwardedTeam;
        }

        /// <summary>
        /// The side that takes the penalty; the goal counts against its opponent.
        /// </summary>
        public TeamId PenaltyAwardedTeam
        {
            // The property has no storage of its own: it reads and writes GoalForTeam through
            // Opponent(), so this and GoalForTeam always change together.
            get => GoalForTeam.Opponent();
            set => GoalForTeam = value.Opponent();
        }

        public Location Location { get; set; }

        public int? PenaltyTakerId { get; set; }

        public PenaltyOutcome? Outcome { get; set; }

        public TimeSpan? TakenGameTime { get; set; }

        public int RetakeCount { get; set; }

        public ShotOutcomeZone? OutcomeZone { get; set; }

        public Location LocationWithinOutcomeZone { get; set; }

        public bool WasSaved { get; set; }

        public int? FoulCommitterId { get; set; }

        public int? FoulAgainstPlayerId { get; set; }

        public PenaltyReason? Reason { get; set; }

        public Action CausedByAction { get; set; }

        /// <summary>
        /// False while Reason is null, and the same holds for IsHandball.
        /// </summary>
        public bool FoulCommitted => Reason == PenaltyReason.Foul;

        public bool IsHandball => Reason == PenaltyReason.Handball;

        /// <summary>
        /// Only a Goal outcome counts; a null Outcome gives false, so IsSuccessful is false too
        /// until an outcome is set.
        /// </summary>
        public bool ResultsInGoal => Outcome == PenaltyOutcome.Goal;

        public override bool IsSuccessful => ResultsInGoal;

        /// <summary>
        /// The shot is credited to the taking side, the opponent of GoalForTeam, which matches how
        /// Goal reports its shot's team.
        /// </summary>
        TeamId IInGameShot.TeamId => PenaltyAwardedTeam;

        TeamPlayer IInGameShot.Shooter => Scorer;

        bool IInGameShot.IsShotFromPenaltyAction => true;

        Location IInGameShot.ShotTakenFrom => Location;

        /// <summary>
        /// Null stays null, ShotOff becomes OffTarget, and every other outcome, Goal included,
        /// becomes OnTarget; a new PenaltyOutcome member would fall into OnTarget too.
        /// </summary>
        ShotOutcome? IInGameShot.Outcome => Outcome switch
        {
            null => null,
            PenaltyOutcome.ShotOff => ShotOutcome.OffTarget,
            _ => ShotOutcome.OnTarget
        };
    }
}
