/*
 * Holds the single game start action, links it back to this container and produces the game start
 * container model. It reports a finished workflow whenever the start action is present.
 * RemoveAction with a matching id clears both the link and the property, leaving GameTime null and
 * IsEmpty true.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using GameStartContainerModel = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.GameStartContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class GameStartContainer : GameActionContainer, IPhaseContainer
    {
        public override GameTime GameTime => GameStart?.GameTime;
        public override bool IsWorkflowFinished => GameStart != null;
        public GameStart GameStart { get; private set; }

        public GameStartContainer(GameStart gameStart) =>
            (GameStart = gameStart).Container = this;

        public override IEnumerable<GameAction> GetActions()
        {
            if (GameStart != null)
                yield return GameStart;
        }

        public override void RemoveAction(GameAction action)
        {
            // Matching is by Id, so a different instance carrying the same id still removes the
            // held start action.
            if (GameStart != null && GameStart.Id == action.Id)
            {
                GameStart.Container = null;
                GameStart = null;
            }
        }

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new GameStartContainerModel
            {
                Type = ContainerType.GameStart,
                GameStart = GameStart,
            };
            ToModel(model);
            return model;
        }
    }
}
