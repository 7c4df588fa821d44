/*
 * Holds one injury action, links it back to this container and produces the injury container
 * model. The workflow counts as finished for as long as the injury is present. Removal by matching
 * id clears both the link and the property.
 */
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using InjuryContainerModel = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.InjuryContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class InjuryContainer : GameActionContainer, ITeamMemberContainer
    {
        public override GameTime GameTime => Injury?.GameTime;
        public override bool IsWorkflowFinished => Injury != null;

        public Injury Injury { get; private set; }

        public InjuryContainer(Injury injury) =>
            (Injury = injury).Container = this;

        public override IEnumerable<GameAction> GetActions()
        {
            if (Injury != null)
                yield return Injury;
        }

        public override void RemoveAction(GameAction action)
        {
            if (Injury != null && Injury.Id == action.Id)
            {
                Injury.Container = null;
                Injury = null;
            }
        }


        public IEnumerable<TeamMemberRef> GetTeamMembers()
        {
            // An injury without a player yields no team members; otherwise the player is
            // attributed to the injury's TeamId.
            if (Injury.PlayerId.HasValue)
            {
                yield return TeamMemberRef.Player(playerId: Injury.PlayerId.Value, teamId: Injury.TeamId);
            }
        }
        /// <summary>
        /// Every player id gets true, not only the injured player's.
        /// </summary>
        public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId) => true;

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new InjuryContainerModel
            {
                Type = ContainerType.Injury,
                Injury = Injury,
            };
            ToModel(model);
            return model;
        }
    }
}
