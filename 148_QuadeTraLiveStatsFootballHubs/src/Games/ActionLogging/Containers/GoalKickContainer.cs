/*
 * Holds one goal kick action, keeps the two-way link with it and produces its container model.
 * Unlike the start and abandon containers, its workflow finishes only once the kick has
 * TakenDetails. It reports false again if the kick is removed.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using GoalKickContainerModel = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.GoalKickContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class GoalKickContainer : GameActionContainer
    {
        public override GameTime GameTime => GoalKick?.GameTime;
        public override bool IsWorkflowFinished => GoalKick?.TakenDetails != null;
        public GoalKick GoalKick { get; private set; }

        public GoalKickContainer(GoalKick goalKick) =>
            (GoalKick = goalKick).Container = this;

        public override IEnumerable<GameAction> GetActions()
        {
            if (GoalKick != null)
                yield return GoalKick;
        }

        public override void RemoveAction(GameAction action)
        {
            // Removal needs a matching Id; afterwards the container is empty and GameTime reads
            // null.
            if (GoalKick != null && GoalKick.Id == action.Id)
            {
                GoalKick.Container = null;
                GoalKick = null;
            }
        }
        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new GoalKickContainerModel
            {
                Type = ContainerType.GoalKick,
                GoalKick = GoalKick,
            };
            ToModel(model);
            return model;
        }
    }
}
