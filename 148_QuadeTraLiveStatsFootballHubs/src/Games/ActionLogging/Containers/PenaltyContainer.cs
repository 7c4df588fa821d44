/*
 * Wraps one penalty action and exposes it to scoring, team-member and video-review logic through
 * the container interfaces. Completion is judged in two stages. The workflow finishes once the
 * foul committer, the reason and confirmation are in, and a causing action can stand in for the
 * first two. IsDataComplete also waits for location, outcome, taken time, shot section and taker.
 * A VAR outcome of ActionOverturned ends both checks at once. Score deltas and goal assignment
 * read the penalty outcome, but ignore it when a review did not let the action stand.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using Models = QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class PenaltyContainer : GameActionContainer, 
        IScoringContainer, ITeamMemberContainer, IReviewableContainer
    {
        public override Models.Clocks.GameTime GameTime => Penalty?.GameTime;

        /// <summary>
        /// Null-safe when the penalty was removed: both null-conditional checks are false, so only
        /// the overturn check is left, and it is false too.
        /// </summary>
        public override bool IsWorkflowFinished =>
            ((Penalty?.FoulCommitterPlayerId.HasValue == true || Penalty?.CausedByAction != null) && 
             ((Penalty.Reason.HasValue || Penalty.CausedByAction != null) && Penalty.IsConfirmed)) ||
            Penalty?.Var?.Outcome == VarOutcome.ActionOverturned;

        public override bool IsDataComplete()
        {
            if (Penalty?.Var?.Outcome == VarOutcome.ActionOverturned)
                return true;

            return Penalty != null && 
                   Penalty.IsConfirmed &&
                   Penalty.PitchLocation != null &&
                   (Penalty.Reason.HasValue || Penalty.CausedByAction != null) &&
                   (Penalty.FoulCommitterPlayerId.HasValue || Penalty.CausedByAction != null) &&
                   Penalty.LocationWithinSection != null &&
                   Penalty.Outcome.HasValue &&
                   Penalty.TakenGameTime != null &&
                   Penalty.ShotOutcomeSection.HasValue &&
                   Penalty.PenaltyTakerPlayerId.HasValue;
        }

        public override GameAction GetCausedAction => Penalty.CausedByAction;

        public Penalty Penalty { get; private set; }
        public IReviewable ActionUnderReview => Penalty;

        public Score Score
        {
            get => Penalty.Score;
            set => Penalty.Score = value;
        }

        /// <summary>
        /// The taker counts as scorer whatever the outcome; ShouldGoalBeAssignedToPlayer decides
        /// whether a goal is actually given.
        /// </summary>
        public int? ScorerPlayerId => Penalty.PenaltyTakerPlayerId;

        public TeamId? ScorerTeamId => Penalty.TeamId;
        public bool ShouldGoalBeAssignedToPlayer => (Penalty.Var == null || Penalty.Var.ActionStands) ? 
                                                        Penalty.Outcome == PenaltyOutcome.Goal : 
                                                        false;

        /// <summary>
        /// Example: TeamId TeamOne, Outcome Goal and no Var gives 1 here and 0 for team two. The
        /// same penalty under a Var whose ActionStands is false gives 0 for both.
        /// </summary>
        public int TeamOneScoreDelta => 
            (Penalty.Var == null || Penalty.Var.ActionStands) && 
            Penalty.TeamId == TeamId.TeamOne && Penalty.Outcome == PenaltyOutcome.Goal 
            ? 1 : 0;

        public int TeamTwoScoreDelta => 
            (Penalty.Var == null || Penalty.Var.ActionStands) && 
            Penalty.TeamId == TeamId.TeamTwo && Penalty.Outcome == PenaltyOutcome.Goal
            ? 1 : 0;

        public PenaltyContainer(Penalty penalty)
        {
            this.Penalty = penalty;
            penalty.Container = this;
        }

        public override IEnumerable<GameAction> GetActions()
        {
            if (this.Penalty != null)
                yield return this.Penalty;
        }

        public override void RemoveAction(GameAction action)
        {
            if (this.Penalty != null && this.Penalty.Id == action.Id)
            {
                this.Penalty.Container = null;
                this.Penalty = null;
            }
        }

        /// <summary>
        /// The taker and the fouled player are credited to the penalty's team, and the foul
        /// committer to its opponent.
        /// </summary>
        public IEnumerable<TeamMemberRef> GetTeamMembers()
        {
            if (Penalty.PenaltyTakerPlayerId.HasValue)
                yield return TeamMemberRef.Player(Penalty.PenaltyTakerPlayerId.Value, Penalty.TeamId);
            if (Penalty.FoulCommitterPlayerId.HasValue)
                yield return TeamMemberRef.Player(Penalty.FoulCommitterPlayerId.Value, Penalty.TeamId.Opponent());
            if (Penalty.FoulAgainstPlayerId.HasValue)
                yield return TeamMemberRef.Player(Penalty.FoulAgainstPlayerId.Value, Penalty.TeamId);
        }

        /// <summary>
        /// Never null: true for any player this penalty lists, false for all others.
        /// </summary>
        public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId)
        {
            return GetTeamMembers().Any(p => p.Id == playerId); 
        }

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.PenaltyContainer()
            {
                Type = Models.Containers.ContainerType.Penalty,
                Penalty = Penalty,
                Score = this.Score
            };
            base.ToModel(model);
            return model;
        }
    }
}
