/*
 * Holds one game abandon action, keeps a two-way link with it and produces its container model.
 * The workflow is finished whenever the action is present. Removing it by matching id clears both
 * the back reference and the property, after which GameTime becomes null and the base IsEmpty
 * reports true.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using GameAbandonContainerModel = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.GameAbandonContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class GameAbandonContainer : GameActionContainer
    {
        public override GameTime GameTime => GameAbandon?.GameTime;
        public override bool IsWorkflowFinished => GameAbandon != null;
        public GameAbandon GameAbandon { get; private set; }

        /// <summary>
        /// Assigning the property and setting the action's Container in one expression keeps the
        /// two-way link in step from construction onward.
        /// </summary>
        public GameAbandonContainer(GameAbandon gameAbandon) =>
            (GameAbandon = gameAbandon).Container = this;

        public override IEnumerable<GameAction> GetActions()
        {
            if (GameAbandon != null)
                yield return GameAbandon;
        }

        public override void RemoveAction(GameAction action)
        {
            if (GameAbandon != null && GameAbandon.Id == action.Id)
            {
                GameAbandon.Container = null;
                GameAbandon = null;
            }
        }
        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new GameAbandonContainerModel
            {
                Type = ContainerType.GameAbandon,
                GameAbandon = GameAbandon,
            };
            ToModel(model);
            return model;
        }
    }
}
