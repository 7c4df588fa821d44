/*
 * Adapts a keyed list of game actions to the IActionLog interface by reducing each action to its
 * integer Id. It can walk forward over all actions, forward from a given action, or backward from
 * a given action.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator
{
    internal sealed class ActionLogWrapper : IActionLog
    {
        private readonly KeyedList<int, Model.GameAction> _actions;

        public ActionLogWrapper(KeyedList<int, Model.GameAction> actions)
        {
            _actions = actions;
        }

        public IEnumerable<int> ReverseEnumerateActionIdsFrom(int actionId)
        {
            // Select is deferred, so ids are mapped only as the caller enumerates the result.
            return _actions.ReverseEnumerateFrom(actionId).Select(a => a.Id);
        }

        public IEnumerable<int> EnumerateActionIds()
        {
            return ((IEnumerable<Model.GameAction>)_actions).Select(a => a.Id);
        }

        public IEnumerable<int> EnumerateActionIdsFrom(int actionId)
        {
            return _actions.EnumerateFrom(actionId).Select(a => a.Id);
        }
    }
}
