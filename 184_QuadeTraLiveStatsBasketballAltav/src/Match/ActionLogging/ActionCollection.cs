/*
 * Holds action view models keyed by their game action id. Lookups come in two kinds: strict ones
 * throw on a missing id, and lenient ones return null. UpdatePlayerDetails replaces the player on
 * one team's actions and returns each affected container once, so the caller can refresh just
 * those containers.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging
{
    public class ActionCollection
    {
        /// <summary>
        /// Keyed by ActionViewModel.Id, so an id maps to at most one action.
        /// </summary>
        private readonly Dictionary<int, ActionViewModel> items = new Dictionary<int, ActionViewModel>();

        public void AddAction(ActionViewModel action)
        {
            Guard.ArgumentNotNull(action, "action");

            // Dictionary.Add throws ArgumentException if an action with the same Id is already
            // stored.
            items.Add(action.Id, action);
        }

        public ActionViewModel GetAction(int gameActionId)
        {
            // The indexer throws KeyNotFoundException when the id is absent; use TryGetAction for
            // a null result instead.
            return items[gameActionId];
        }

        public ActionViewModel TryGetAction(int gameActionId)
        {
            ActionViewModel action;

            // On a miss, TryGetValue sets action to null, which is what gets returned.
            items.TryGetValue(gameActionId, out action);

            return action;
        }

        public TActionViewModel GetAction<TActionViewModel>(int gameActionId) where TActionViewModel : ActionViewModel
        {
            // Throws InvalidCastException if the stored action is not a TActionViewModel.
            return (TActionViewModel)GetAction(gameActionId);
        }

        public TActionViewModel TryGetAction<TActionViewModel>(int gameActionId) where TActionViewModel : ActionViewModel
        {
            // A missing id gives null, and null casts cleanly; a present action of another type
            // still throws InvalidCastException.
            return (TActionViewModel) TryGetAction(gameActionId);
        }

        public ActionViewModel RemoveAction(int gameActionId)
        {
            ActionViewModel removedItem;

            // An absent id returns null without throwing.
            if (items.TryGetValue(gameActionId, out removedItem))
            {
                items.Remove(gameActionId);
            }

            return removedItem;
        }

        public ActionContainerViewModel[] UpdatePlayerDetails(TeamIdDto teamId, IEnumerable<PlayerViewModel> updatedPlayers)
        {
            // ToDictionary throws ArgumentException if two updated players share an Id.
            var updatedPlayersLookup = updatedPlayers.ToDictionary(p => p.Id, p => p);
            var updatedContainers = new Dictionary<int, ActionContainerViewModel>();

            foreach (var action in items.Values)
            {
                PlayerViewModel updatedPlayer;

                // An action changes only if it belongs to teamId, has a player, and that player's
                // Id is in the lookup.
                if (action.TeamId == teamId && action.Player != null && updatedPlayersLookup.TryGetValue(action.Player.Id, out updatedPlayer))
                {
                    action.Player = updatedPlayer;
                    // Keying by container Id means a container holding three updated actions
                    // appears once in the result; the cast throws if Container is not an
                    // ActionContainerViewModel.
                    updatedContainers[action.Container.Id] = (ActionContainerViewModel)action.Container;
                }
            }

            return updatedContainers.Values.ToArray();
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}
