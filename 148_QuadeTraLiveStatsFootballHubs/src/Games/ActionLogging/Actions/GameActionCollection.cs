/*
 * Stores game actions by integer id in one dictionary. It offers strict and lenient lookups, typed
 * casts on top of both, and a removal that returns what it removed.
 */
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Core;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

public class GameActionCollection
{
    private readonly Dictionary<int, GameAction> items = new Dictionary<int, GameAction>();

    public void AddAction(GameAction action)
    {
        Guard.ArgumentNotNull(action, nameof(action));
        Guard.ArgumentNotNull(action.Id, nameof(action.Id));

        // Dictionary.Add throws on a duplicate id, so a stored action cannot be replaced here; it
        // has to be removed first.
        this.items.Add(action.Id.Value, action);
    }

    public GameAction GetAction(int gameActionId)
    {
        return this.items[gameActionId];
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing, unlike GetAction.
    /// </summary>
    public GameAction TryGetAction(int gameActionId)
    {
        this.items.TryGetValue(gameActionId, out GameAction action);

        return action;
    }

    public TGameAction GetAction<TGameAction>(int gameActionId) where TGameAction : GameAction
    {
        return (TGameAction)this.GetAction(gameActionId);
    }

    /// <summary>
    /// A missing id gives null, and an action of another type throws InvalidCastException.
    /// </summary>
    public TGameAction TryGetAction<TGameAction>(int gameActionId) where TGameAction : GameAction
    {
        return (TGameAction)this.TryGetAction(gameActionId);
    }

    public GameAction RemoveAction(int gameActionId)
    {
        if(this.items.TryGetValue(gameActionId, out GameAction action))
        {
            this.items.Remove(gameActionId);
        }

        return action;
    }

    public void Clear()
    {
        this.items.Clear();
    }
}
