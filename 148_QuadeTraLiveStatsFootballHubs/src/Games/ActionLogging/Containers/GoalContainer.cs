/*
 * Wraps one goal and exposes what scoring, lineup and video review code need from it. That
 * includes the score delta for each team, the players involved, whether the goal is credited to a
 * scorer, and the action a review applies to. Completion depends on the goal's location and body
 * part details, but a VAR overturn ends the workflow without them. Score is stored on the goal
 * itself, so reading or writing it through the container reads or changes the goal.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using GoalContainerModel = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.GoalContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class GoalContainer : GameActionContainer, IScoringContainer, ITeamMemberContainer, IReviewableContainer
    {
        public override GameTime GameTime => Goal?.GameTime;
        public override bool IsWorkflowFinished 
        {
            get
            {
                // All five details must be present for a normally completed goal. If any is
                // missing, the goal counts as finished only when its VAR outcome is
                // ActionOverturned.
                if (Goal?.ScoringBodyPart != null
                    && Goal.GoalNetSection.HasValue
                    && Goal.LocationWithinGoalNetSection != null
                    && Goal.PitchLocation != null
                    && Goal.ScorerTeamId.HasValue)
                {
                    return true;
                }
                return Goal?.Var != null && Goal.Var.Outcome == VarOutcome.ActionOverturned;
            }
        }

        public override bool IsDataComplete() => IsWorkflowFinished;

        public Goal Goal { get; private set; }

        public IReviewable ActionUnderReview => Goal;

        public Score Score
        {
            get => Goal.Score;
            set => Goal.Score = value;
        }

        public int? ScorerPlayerId => Goal.ScorerPlayerId;
        public TeamId? ScorerTeamId => Goal.ScorerTeamId;

        /// <summary>
        /// Requires IsOwnGoal to be exactly false and, if a VAR review exists, requires that the
        /// goal still stands after it.
        /// </summary>
        public bool ShouldGoalBeAssignedToPlayer => Goal.IsOwnGoal == false 
                                                    && (Goal.Var == null || Goal.Var.ActionStands);

        /// <summary>
        /// Example: a TeamOne goal without VAR gives TeamOneScoreDelta 1 and TeamTwoScoreDelta 0.
        /// Once a VAR review says the action does not stand, both deltas are 0. The side credited
        /// comes from Goal.TeamId.
        /// </summary>
        public int TeamOneScoreDelta => Goal.Var != null && Goal.Var.ActionStands == false ? 0
            : Goal.TeamId == TeamId.TeamOne ? 1 : 0;

        public int TeamTwoScoreDelta => Goal.Var != null && Goal.Var.ActionStands == false ? 0
            : Goal.TeamId == TeamId.TeamTwo ? 1 : 0;


        public GoalContainer(Goal goal) =>
            (Goal = goal).Container = this;

        public override IEnumerable<GameAction> GetActions()
        {
            if (Goal != null)
                yield return Goal;
        }

        public override void RemoveAction(GameAction action)
        {
            if (Goal != null && Goal.Id == action.Id)
            {
                Goal.Container = null;
                Goal = null;
            }
        }

        public IEnumerable<TeamMemberRef> GetTeamMembers()
        {
            if (Goal.ScorerPlayerId.HasValue)
            {
                // A missing scorer team falls back to the default TeamId value. Both assist
                // players are attributed to AssistsTeamId.
                yield return TeamMemberRef.Player(playerId: Goal.ScorerPlayerId.Value, teamId: Goal.ScorerTeamId.GetValueOrDefault());
            }

            if (Goal.AssistPlayerId.HasValue)
            {
                yield return TeamMemberRef.Player(playerId: Goal.AssistPlayerId.Value, teamId: Goal.AssistsTeamId.GetValueOrDefault());
            }

            if (Goal.SecondAssistPlayerId.HasValue)
            {
                yield return TeamMemberRef.Player(playerId: Goal.SecondAssistPlayerId.Value, teamId: Goal.AssistsTeamId.GetValueOrDefault());
            }
        }

        public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId) => true;

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new GoalContainerModel
            {
                Type = ContainerType.Goal,
                Goal = Goal,
                Score = Score,
            };
            ToModel(model);
            return model;
        }
    }
}
