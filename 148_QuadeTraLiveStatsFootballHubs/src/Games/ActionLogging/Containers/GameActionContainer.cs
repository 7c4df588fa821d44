/*
 * Base for containers whose content is a set of game actions. Subclasses supply GetActions and
 * RemoveAction, and IsEmpty and the shared ToModel step are both derived from that set.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal abstract class GameActionContainer : Containers.ActionContainer
    {
        public abstract IEnumerable<GameAction> GetActions();
        public abstract void RemoveAction(GameAction action);
        public override bool IsEmpty => !GetActions().Any();

        public virtual GameAction GetCausedAction => null;

        protected void ToModel(Models.Containers.ActionContainer model)
        {
            // An action without an id contributes 0. The first id becomes MasterActionId, which is
            // left untouched when there are no actions, and then the base class fills its own
            // fields.
            model.ActionIds = GetActions().Select(a => a.Id.GetValueOrDefault()).ToArray();
            if (model.ActionIds.Length > 0)
            {
                model.MasterActionId = model.ActionIds[0];
            }
            base.ToModel(model);
        }

    }
}
