using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

/// <summary>
/// An collection that holds action view models
/// </summary>
public class ActionCollection
{
    private readonly Dictionary<int, ActionViewModel> _items = new Dictionary<int, ActionViewModel>();

    /// <summary>
    /// Adds an action to the collection.
    /// </summary>
    /// <param name="action">An action view model to be added.</param>
    public void AddAction(ActionViewModel action)
    {
        Guard.ArgumentNotNull(action, nameof(action));
        // Dictionary.Add throws if the id is already present, so each action id can be added only
        // once.
        _items.Add(action.Id, action);
    }

    /// <summary>
    /// Returns an action with the specified game action id contained in the collection.
    /// </summary>
    /// <param name="gameActionId">The game action id of the action to return.</param>
    /// <returns>Returns the action.</returns>
    public ActionViewModel GetAction(int gameActionId)
    {
        // The indexer throws KeyNotFoundException for an unknown id; use TryGetAction when the id
        // may be absent.
        return _items[gameActionId];
    }

    /// <summary>
    /// Tries to return an action with the specified game action id contained in the collection.
    /// </summary>
    /// <param name="gameActionId">The game action id of the action to try to return.</param>
    /// <returns>Returns the action or null if not found.</returns>
    public ActionViewModel? TryGetAction(int gameActionId)
    {
        _items.TryGetValue(gameActionId, out var action);

        return action;
    }

    /// <summary>
    /// Returns an action of the specified type with the specified game action id contained in the collection.
    /// </summary>
    /// <typeparam name="TActionViewModel">An action view model type.</typeparam>
    /// <param name="gameActionId">The game action id of the action to try to return.</param>
    /// <returns>Returns the action.</returns>
    public TActionViewModel GetAction<TActionViewModel>(int gameActionId)
        where TActionViewModel : ActionViewModel
    {
        // The cast throws InvalidCastException if the stored action is not of the requested type.
        return (TActionViewModel) GetAction(gameActionId);
    }

    /// <summary>
    /// Tries to return an action with the specified game action id contained in the collection.
    /// </summary>
    /// <typeparam name="TActionViewModel">An action view model type.</typeparam>
    /// <param name="gameActionId">The game action id of the action to try to return.</param>
    /// <returns>Returns the action or null if not found.</returns>
    public TActionViewModel? TryGetAction<TActionViewModel>(int gameActionId)
        where TActionViewModel : ActionViewModel
    {
        // A missing id gives null, but an action of another type still throws on the cast rather
        // than returning null.
        return (TActionViewModel?) TryGetAction(gameActionId);
    }

    /// <summary>
    /// Removes the specified action from the collection.
    /// </summary>
    /// <param name="gameActionId">The game action id of the action to remove.</param>
    /// <returns>Returns the removed action.</returns>
    public ActionViewModel RemoveAction(int gameActionId)
    {
        // A missing id leaves the collection unchanged and returns null, even though the return
        // type is non-nullable.
        if (_items.TryGetValue(gameActionId, out var action))
        {
            _items.Remove(gameActionId);
        }

        return action;
    }

    /// <summary>
    /// Updates player details for all actions of the specified team.
    /// </summary>
    /// <param name="teamId">The team id that contains the players.</param>
    /// <param name="updatedPlayers">An updated list of players in the specified team.</param>
    /// <returns>Returns the action container view models of all updated actions.</returns>
    public IEnumerable<ActionContainerViewModel> UpdatePlayerDetails(
        TeamIdDto teamId,
        IEnumerable<PlayerViewModel> updatedPlayers)
    {
        // ToDictionary throws if updatedPlayers contains the same player id twice.
        var updatedPlayerDictionary = updatedPlayers.ToDictionary(p => p.Id, p => p);
        var updatedContainers = new Dictionary<int, ActionContainerViewModel>();

        foreach (var action in _items.Values)
        {
            // Only actions of this team whose player appears in the update list are changed; other
            // actions keep their player.
            if (action.TeamId == teamId &&
                action.Player != null &&
                updatedPlayerDictionary.TryGetValue(action.Player.Id, out var updatedPlayer))
            {
                action.Player = updatedPlayer;

                // Keyed by container id, so a container holding several updated actions is
                // returned once.
                updatedContainers[action.Container.Id] = (ActionContainerViewModel) action.Container;
            }
        }

        // The result is copied into an array, so it does not change if the collection is modified
        // later.
        return updatedContainers.Values.ToArray();
    }

    /// <summary>
    /// Returns an enumerator containing all actions of a specific type in the collection.
    /// </summary>
    /// <typeparam name="TActionViewModel">An action view model type.</typeparam>
    /// <returns>Returns the actions in this collection.</returns>
    public IEnumerable<TActionViewModel> GetActions<TActionViewModel>()
        where TActionViewModel : ActionViewModel
    {
        // The result is copied into a list, so callers can add or remove actions while they
        // enumerate it.
        return _items
            .Where(a => a.Value is TActionViewModel)
            .Select(a => (TActionViewModel) a.Value)
            .ToList();
    }

    /// <summary>
    /// Removes all actions contained in the collection.
    /// </summary>
    public void Clear()
    {
        _items.Clear();
    }
}
