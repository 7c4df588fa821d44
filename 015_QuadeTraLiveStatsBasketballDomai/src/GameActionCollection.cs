/*
 * Keeps a game's actions in two views. The base keyed list receives only parentless (primary)
 * actions from the Add methods, in game order. _idMap holds every action by id, children included.
 * The navigation methods combine both views to walk the actions as one flattened pre-order
 * sequence, where a parent comes right before its descendants. _lastGameActionId is a high-water
 * mark used to hand out new ids, and nothing here lowers it, including removal.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain;

internal sealed class GameActionCollection : KeyedList<int, GameAction>
{
    readonly Dictionary<int, GameAction> _idMap = new();

    private int _lastGameActionId;

    public void Add(GameAction gameAction)
    {
        AddToMap(gameAction);

        if (gameAction.GetParent() == null)
        {
            base.Add(gameAction);
        }
    }

    /// <summary>
    /// Only raises the mark. With 7 recorded, Add(5) keeps 7 and Add(9) makes it 9, so
    /// GetNextGameActionId then returns 10.
    /// </summary>
    public void Add(int gameActionId)
    {
        if (_lastGameActionId < gameActionId)
        {
            _lastGameActionId = gameActionId;
        }
    }

    public void AddBefore(int beforeActionId, GameAction gameAction)
    {
        if (gameAction.GetParent() != null)
        {
            throw new System.InvalidOperationException(Resources.AddBeforeShouldNotBeUsedForChildActions);
        }

        AddToMap(gameAction);
        base.AddBefore(beforeActionId, gameAction);
    }

    public void AddAfter(int afterActionId, GameAction gameAction)
    {
        if (gameAction.GetParent() != null)
        {
            throw new System.InvalidOperationException(Resources.AddAfterShouldNotBeUsedForChildActions);
        }

        AddToMap(gameAction);
        base.AddAfter(afterActionId, gameAction);
    }

    private void AddToMap(GameAction gameAction)
    {
        // Dictionary.Add throws on a duplicate id, so each id can be registered only once until it
        // is removed.
        _idMap.Add(gameAction.Id, gameAction);
        Add(gameAction.Id);
    }

    public int GetNextGameActionId()
    {
        return ++_lastGameActionId;
    }

    /// <summary>
    /// Unknown ids are ignored. Descendants leave the map together with their ancestor. A child is
    /// detached through its parent, while a primary action is taken out of the list.
    /// </summary>
    public void Remove(int gameActionId)
    {
        if (!_idMap.TryGetValue(gameActionId, out GameAction gameAction))
        {
            return;
        }
            
        foreach (GameAction item in gameAction.GetDescendants())
        {
            _idMap.Remove(item.Id);
        }

        _idMap.Remove(gameActionId);

        GameAction parent = gameAction.GetParent();

        if (parent != null)
        {
            parent.RemoveChild(gameAction);
        }
        else
        {
            base.Remove(gameActionId);
        }
    }

    public GameAction this[int gameActionId]
    {
        get
        {
            try
            {
                // A missing id surfaces as the domain error ActionIsNotRegistered instead of
                // KeyNotFoundException.
                return _idMap[gameActionId];
            }
            catch (KeyNotFoundException)
            {
                throw Extensions.EnumExtensions.Exception(ErrorCode.ActionIsNotRegistered, string.Format(Resources.ActionIsNotRegistered, gameActionId));
            }
        }
    }

    public GameAction Last
    {
        get
        {
            GameAction lastPrimaryAction = LastPrimary;
            // Returns the last descendant of the last primary action, or that primary itself when
            // it has no children. Returns null when LastPrimary is null.
            return lastPrimaryAction?.GetDescendants().LastOrDefault() ?? lastPrimaryAction;
        }
    }

    public GameAction LastPrimary => base.Last;

    /// <summary>
    /// Returns the flattened predecessor. For a first child that is its parent; otherwise it is the
    /// last descendant of the previous sibling or of the previous primary.
    /// </summary>
    public GameAction Previous(GameAction gameAction)
    {
        GameAction parent = gameAction.GetParent();
        GameAction previous;

        if (parent != null)
        {
            previous = GetPreviousSibling(gameAction, parent.GetChildren());

            if (previous == null)
            {
                return parent;
            }
        }
        else
        {
            previous = base.Previous(gameAction.Id);
        }

        return previous?.GetDescendants().LastOrDefault() ?? previous;
    }

    private static GameAction GetPreviousSibling(GameAction gameAction, IEnumerable<GameAction> containingSequence)
    {
        GameAction previous = null;

        foreach (GameAction item in containingSequence.TakeWhile(item => !ReferenceEquals(item, gameAction)))
        {
            previous = item;
        }

        return previous;
    }

    /// <summary>
    /// Returns the flattened successor. That is the first child if there is one, else the next
    /// sibling of the nearest ancestor that has one, else the primary after the root.
    /// </summary>
    public GameAction Next(GameAction gameAction)
    {
        GameAction item = gameAction.GetChildren().FirstOrDefault();

        if (item != null)
        {
            return item;
        }

        GameAction parent;

        while ((parent = gameAction.GetParent()) != null)
        {
            GameAction action = gameAction;

            item = parent.GetChildren().SkipWhile(child => !ReferenceEquals(child, action)).Skip(1).FirstOrDefault();

            if (item != null)
            {
                return item;
            }

            gameAction = parent;
        }

        return base.Next(gameAction.Id);
    }

    public GameAction NextPrimary(GameAction gameAction)
    {
        GameAction item = gameAction;

        while (item?.GetParent() is { } parent)
        {
            item = parent;
        }

        // Climbs to the root first, so a child resolves to the primary that follows its root. A
        // null input gives null.
        return item != null ? base.Next(item.Id) : null;
    }

    public GameAction PreviousPrimary(GameAction gameAction)
    {
        GameAction item = gameAction;

        while (item.GetParent() is { } parent)
        {
            item = parent;
        }

        return base.Previous(item.Id);
    }
        
    public bool IsActionLastInPeriod(GameAction gameAction)
    {
        GameAction nextAction = NextPrimary(gameAction);

        // A foul whose ParentFoul is this action is skipped. With no next primary, the period is
        // compared with null, so the action counts as last in its period.
        if (nextAction is Foul foul && foul.ParentFoul == gameAction)
        {
            nextAction = NextPrimary(foul);
        }
            
        return gameAction?.Period != nextAction?.Period;
    }

    public GameAction GetPreviousForMoving(int gameActionId, GameTime toGameTime, bool gameClockIncrease, int actionsToSkip = 1)
    {
        // When the clock increases, Skip(1) drops the first yielded item, and the search runs
        // backwards for the first primary at or before toGameTime. Otherwise it runs forwards
        // after actionsToSkip items and takes the last primary strictly before toGameTime.
        if (gameClockIncrease)
        {
            return ReverseEnumerateFrom(gameActionId).Skip(1).Where(a => a.GetParent() == null).FirstOrDefault(a => a.GameTime.CompareTo(toGameTime) <= 0);
        }
        else
        {
            return EnumerateFrom(gameActionId).Skip(actionsToSkip).Where(a => a.GetParent() == null).LastOrDefault(a => a.GameTime.CompareTo(toGameTime) < 0);
        }
    }

    public void MoveAfter(int targetGameEventId, int gameEventId)
    {
        GameAction actionToMove = this[gameEventId];

        // Only the list order changes; the action stays in _idMap under the same id.
        base.Remove(actionToMove.Id);
        base.AddAfter(targetGameEventId, actionToMove);
    }
}
