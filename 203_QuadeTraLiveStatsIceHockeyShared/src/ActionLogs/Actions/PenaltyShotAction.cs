/*
 * Records a penalty shot by one team. The shooter, location, net location and outcome are filled
 * in after construction. Score and shot counts follow from the outcome, and a goal counts as a
 * confirmed score only once IsGoalConfirmed is set.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class PenaltyShotAction : GameAction, IScoringGameAction, IShootingGameAction, IParticipationGameAction, ISavingGameAction
    {
        public PenaltyShotAction(Guid id, Guid periodId, TimeSpan gameClock, TeamId teamId, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber,
            TeamId leftTeamId)
            : base(id, ActionType.PenaltyShot, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
            TeamId = teamId;
            LeftTeamId = leftTeamId;
        }

        public IceLocation Location { get; set; }

        public NetLocation NetLocation { get; set; }

        public TeamId TeamId { get; set; }

        public TeamId LeftTeamId { get; set; }

        public Guid? PlayerId { get; set; }

        public PenaltyShotOutcome? Outcome { get; set; }

        public bool IsGoalConfirmed { get; set; }

        /// <summary>
        /// Only Goal adds one to the score for TeamId. Goal or Saved each add one shot on goal, and
        /// any other outcome, or none, adds nothing.
        /// </summary>
        public Score ScoreDelta => Outcome is PenaltyShotOutcome.Goal ? new Score(1, TeamId) : Score.Zero;

        public Score ShotsOnGoalDelta => Outcome is PenaltyShotOutcome.Saved or PenaltyShotOutcome.Goal ? new Score(1, TeamId) : Score.Zero;
        
        public bool IsSaved => Outcome == PenaltyShotOutcome.Saved;

        public override bool IsWorkflowFinished =>
            Location != null && PlayerId.HasValue && Outcome == PenaltyShotOutcome.Goal ? IsGoalConfirmed : Outcome.HasValue;

        /// <summary>
        /// Yields the shooter alone, or nothing while PlayerId is unset.
        /// </summary>
        public IEnumerable<Guid> ParticipatingPlayerIds
        {
            get
            {
                if (PlayerId.HasValue)
                {
                    yield return PlayerId.Value;
                }
            }
        }

        /// <summary>
        /// IsGoal reads the outcome alone, while this also needs IsGoalConfirmed. An unconfirmed
        /// goal therefore has IsGoal true but IsScoreConfirmed false.
        /// </summary>
        public bool IsScoreConfirmed => Outcome == PenaltyShotOutcome.Goal && IsGoalConfirmed;

        public bool IsGoal => Outcome == PenaltyShotOutcome.Goal;
    }
}
