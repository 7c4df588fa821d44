/*
 * Records a goal with its scoring team, location, period data and the team on the left. The goal
 * is finished once the scorer, location, both assist decisions and both lineups are filled, and it
 * is either confirmed or has a video review outcome. Its score and shots-on-goal contributions
 * drop to zero when a review changes the call. Every known scorer, assister and lineup player is
 * reported as a participant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class GoalAction : GameAction, IReviewableGameAction, IScoringGameAction, IShootingGameAction, IParticipationGameAction
    {
        public GoalAction(Guid id, IceLocation location, Guid periodId, TimeSpan gameClock, TeamId teamId, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber, TeamId leftTeamId)
            : base(id, ActionType.Goal, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
            Location = location;
            TeamId = teamId;
            // Empty arrays rather than null let the Length checks in IsWorkflowFinished and the
            // Concat in ParticipatingPlayerIds run before any lineup is entered.
            TeamOneLineup = Array.Empty<Guid>();
            TeamTwoLineup = Array.Empty<Guid>();
            // IsWorkflowFinished checks IsSet while ParticipatingPlayerIds checks Value.HasValue.
            // So an assist field can count as decided while naming no player, and a goal without
            // assists can still finish.
            PrimaryAssistingPlayerId = new SettableField<Guid?>();
            SecondaryAssistingPlayerId = new SettableField<Guid?>();
            LeftTeamId = leftTeamId;
        }

        public TeamId TeamId { get; set; }

        public TeamId LeftTeamId { get; set; }

        public Guid? PlayerId { get; set; }

        public IceLocation Location { get; set; }

        public SettableField<Guid?> PrimaryAssistingPlayerId { get; set; }

        public IceLocation PrimaryAssistingPlayerLocation { get; set; }

        public SettableField<Guid?> SecondaryAssistingPlayerId { get; set; }

        public IceLocation SecondaryAssistingPlayerLocation { get; set; }

        public Guid[] TeamOneLineup { get; set; }

        public Guid[] TeamTwoLineup { get; set; }

        public NetLocation NetLocation { get; set; }

        public bool Confirmed { get; set; }

        /// <summary>
        /// Any review outcome other than NoChange cancels the goal. For example, a goal for team
        /// two with no review, or with NoChange, yields one for team two. Any other outcome yields
        /// Score.Zero.
        /// </summary>
        public Score ScoreDelta => VideoReviewOutcome.HasValue && VideoReviewOutcome.Value != QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.VideoReviewOutcome.NoChange
            ? Score.Zero
            : new Score(1, TeamId);

        public Score ShotsOnGoalDelta => ScoreDelta;

        public Guid? VideoReviewActionId { get; set; }

        public VideoReviewOutcome? VideoReviewOutcome { get; set; }

        public override bool IsWorkflowFinished =>
            Location != null &&
            PlayerId.HasValue &&
            PrimaryAssistingPlayerId.IsSet &&
            SecondaryAssistingPlayerId.IsSet &&
            TeamOneLineup.Length > 0 &&
            TeamTwoLineup.Length > 0 &&
            (Confirmed || VideoReviewOutcome.HasValue);

        public IEnumerable<Guid> ParticipatingPlayerIds
        {
            get
            {
                if (PlayerId.HasValue)
                {
                    yield return PlayerId.Value;
                }

                if (PrimaryAssistingPlayerId.Value.HasValue)
                {
                    yield return PrimaryAssistingPlayerId.Value.Value;
                }

                if (SecondaryAssistingPlayerId.Value.HasValue)
                {
                    yield return SecondaryAssistingPlayerId.Value.Value;
                }

                // Lineup players follow the scorer and assisters with no duplicate removal, so a
                // scorer who is also in a lineup is yielded twice.
                foreach (var guid in TeamOneLineup.Concat(TeamTwoLineup))
                {
                    yield return guid;
                }
            }
        }

        /// <summary>
        /// A review result, when present, overrides the manual Confirmed flag: only NoChange
        /// confirms the score.
        /// </summary>
        public bool IsScoreConfirmed => VideoReviewOutcome.HasValue
            ? VideoReviewOutcome.Value == QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.VideoReviewOutcome.NoChange
            : Confirmed;

        public bool IsGoal => true;
    }
}
