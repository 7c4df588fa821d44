/*
 * Wraps a goalkeeper change so lineup logic can see which players enter and leave and whether they
 * must already be on the pitch. The workflow is finished once an entering player is recorded.
 * Removal by matching id clears both the container link and the property.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using GoalKeeperChangeContainerModel = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.GoalKeeperChangeContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class GoalKeeperChangeContainer : GameActionContainer, ITeamMemberContainer
    {
        public GoalKeeperChange GoalKeeperChange { get; private set; }

        /// <summary>
        /// Like the other containers, this returns null after the change is
        /// removed.
        /// </summary>
        public override GameTime GameTime => GoalKeeperChange?.GameTime;
        /// <summary>
        /// A null change and a missing entering player both give false.
        /// </summary>
        public override bool IsWorkflowFinished => GoalKeeperChange?.PlayerEnteringId == null ? false : true;

        public override IEnumerable<GameAction> GetActions()
        {
            if (GoalKeeperChange != null)
                yield return GoalKeeperChange;
        }

        public override void RemoveAction(GameAction action)
        {
            if (GoalKeeperChange != null && GoalKeeperChange.Id == action.Id)
            {
                GoalKeeperChange.Container = null;
                GoalKeeperChange = null;
            }
        }

        public GoalKeeperChangeContainer(GoalKeeperChange goalKeeperChange) =>
            (GoalKeeperChange = goalKeeperChange).Container = this;

        public IEnumerable<TeamMemberRef> GetTeamMembers()
        {
            if (GoalKeeperChange?.PlayerEnteringId != null)
            {
                // The entering player is listed before the leaving one, and both are attributed to
                // the change's TeamId.
                yield return TeamMemberRef.Player(playerId: GoalKeeperChange.PlayerEnteringId, teamId: GoalKeeperChange.TeamId);

            }
            if (GoalKeeperChange?.PlayerLeavingId != null)
            {
                yield return TeamMemberRef.Player(playerId: GoalKeeperChange.PlayerLeavingId, teamId: GoalKeeperChange.TeamId);

            }
        }
        public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId)
        {
            // During a shootout no requirement is stated for any player, so null is returned
            // before the ids are checked.
            if (GameTime?.Phase.Type == PhaseType.Shootout)
            {
                return null;
            }

            // Example: with player 12 entering and player 1 leaving outside a shootout, ids 12 and
            // 1 get true and any other id, such as 9, gets null.
            if (GoalKeeperChange.PlayerEnteringId == playerId)
            {
                return true;
            }

            if (GoalKeeperChange.PlayerLeavingId == playerId)
            {
                return true;
            }

            return null;
        }
        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new GoalKeeperChangeContainerModel
            {
                Type = ContainerType.GoalKeeperChange,
                GoalKeeperChange = GoalKeeperChange,
            };
            ToModel(model);
            return model;
        }
    }
}
