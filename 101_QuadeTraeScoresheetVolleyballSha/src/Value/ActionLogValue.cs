/*
 * Keeps the ordered log of game actions and a separate lookup of removed ones, and numbers each
 * added action from a running counter. Every insertion path goes through one helper that sets
 * gameset information, assigns the number, inserts the action and then recomputes its court state
 * and score through the shared action value, which also holds the gameset, court state and score
 * objects. Deletion moves an action and its serve or point children into the deleted lookup, then
 * recomputes the action before it. The typed getters cast the stored action to the requested
 * interface or class.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Utils;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

public class ActionLogValue
{
    private readonly SharedActionValue _sharedActionValue;
    /// <summary>
    /// Holds the last number handed out. It is 0 after Initialize, so the first added action gets
    /// 1.
    /// </summary>
    private int _currentActionNumber;

    public ActionLogValue(SharedActionValue sharedActionValue)
    {
        _sharedActionValue = sharedActionValue;
        Initialize();
    }

    public KeyedList<Guid, GameAction> Actions { get; private set; } = null!;

    public KeyedList<Guid, GameAction> DeletedActions { get; private set; } = null!;

    /// <summary>
    /// Replaces both lists with empty ones and resets numbering, so calling it again discards every
    /// logged and deleted action.
    /// </summary>
    public void Initialize()
    {
        Actions = [];
        DeletedActions = [];
        _currentActionNumber = 0;
    }

	public IGameAction GetGameAction(Guid id)
        => Actions[id];

    public IGameAction GetDeletedGameAction(Guid id)
        => DeletedActions[id];

    public bool TryGetGameAction(Guid id, [NotNullWhen(true)] out IGameAction? gameAction)
    {
        if (!Actions.TryGetItem(id, out var action))
        {
            gameAction = null;
            return false;
        }

        gameAction = action;
        return true;
    }

    public bool TryGetDeletedGameAction(Guid id, [NotNullWhen(true)] out IGameAction? gameAction)
    {
        if (!DeletedActions.TryGetItem(id, out var action))
        {
            gameAction = null;
            return false;
        }

        gameAction = action;
        return true;
    }

    /// <summary>
    /// The cast throws InvalidCastException when the stored action is not a T.
    /// </summary>
    public T GetGameAction<T>(Guid id) where T : IGameAction
        => (T)GetGameAction(id);

    public T GetDeletedGameAction<T>(Guid id) where T : IGameAction
        => (T)GetDeletedGameAction(id);

    /// <summary>
    /// If an action is found under the id but has another type, the cast throws instead of
    /// returning false.
    /// </summary>
    public bool TryGetGameAction<T>(Guid id, [NotNullWhen(true)] out T? gameAction)
        where T : IGameAction
    {
        if (!TryGetGameAction(id, out var action))
        {
            gameAction = default;
            return false;
        }

        gameAction = (T)action;
        return true;
    }

    public List<T> GetGameActions<T>() where T : IGameAction
        => Actions.OfType<T>().ToList();

    public GameAction? GetLastGameActionOrDefault()
        => Actions.LastOrDefault();

    public GameAction? GetNextGameAction(Guid id)
        => Actions.Next(id);

    public GameAction? GetPreviousGameAction(Guid id)
        => Actions.Previous(id);

    /// <summary>
    /// Takes the last match in list order, so the action's position decides which one is returned,
    /// not its action number.
    /// </summary>
    public IScoreChangingGameAction? GetLastScoreChangingActionOrDefault()
        => Actions.LastOrDefault(x => x is IScoreChangingGameAction) as IScoreChangingGameAction;

	/// <summary>
	/// The action still gets the next number even though it is placed first, so numbers follow the
	/// order of adding rather than the list position.
	/// </summary>
	public void AddAtStart(GameAction gameAction)
	{
		AddAction(gameAction, null, () => Actions.AddFirst(gameAction));
	}

	public void AddGameAction(GameAction gameAction)
        => AddAction(gameAction, null, () => Actions.Add(gameAction));

    public void AddGameActionAfter(Guid previousActionId, GameAction gameAction)
        => AddAction(gameAction, previousActionId, () => Actions.AddAfter(previousActionId, gameAction));

	/// <summary>
	/// Order matters here. The number is assigned before insertion, and insertion comes before the
	/// court-state update, because that update finds the previous action by looking this action up
	/// in the list. The score is updated after the court state.
	/// </summary>
	private void AddAction(GameAction gameAction, Guid? previousActionId, Action addFunction)
	{
        _sharedActionValue.Gameset.SetGamesetInformation(gameAction, previousActionId);
		SetActionNumber(gameAction);
		addFunction();
        _sharedActionValue.CourtState.UpdateCourtState(gameAction);
        _sharedActionValue.GameScore.UpdateScore(gameAction);
	}

	/// <summary>
	/// Changes the action in place, then recomputes only this action's court state and score. Later
	/// actions are not recalculated here.
	/// </summary>
	public T UpdateGameAction<T>(Guid id, Action<T> update) where T : IGameAction
    {
        Guard.ArgumentNotNull(update, nameof(update));

        var item = GetGameAction<T>(id);
        update(item);

        _sharedActionValue.CourtState.UpdateCourtState(item);
        _sharedActionValue.GameScore.UpdateScore(item);

        return item;
    }

    public void DeleteAction(Guid gameActionId)
    {
        // This is read before removal, because the neighbour can no longer be found by this id
        // once the action is gone.
        var previousAction = GetPreviousGameAction(gameActionId);

        var action = Actions[gameActionId];
        if (action is RallyAction rallyAction)
        {
            // A rally's serve and point are stored in the deleted lookup under their own ids, so
            // GetDeletedGameAction can still reach them.
            if (rallyAction.Serve != null)
                AddDeletedChildGameAction(rallyAction.Serve);

            if (rallyAction.Point != null)
                AddDeletedChildGameAction(rallyAction.Point);
        }
        else if (action is IScoreChangingGameAction { Point: { } } scoreAction)
        {
            AddDeletedChildGameAction(scoreAction.Point);
        }

        // Assigning through the indexer overwrites any earlier deleted entry with the same id.
        DeletedActions[gameActionId] = action;
        Actions.Remove(gameActionId);

        // Deleting the first action in the log leaves no neighbour to recompute.
        if (previousAction == null)
            return;

        _sharedActionValue.GameScore.UpdateScore(previousAction);
        _sharedActionValue.CourtState.UpdateCourtState(previousAction);
    }

    /// <summary>
    /// Uses pre-increment, so the first call after Initialize gives 1, the next gives 2, and so on.
    /// </summary>
    private void SetActionNumber(GameAction gameAction)
        => gameAction.ActionNumber = ++_currentActionNumber;

    /// <summary>
    /// Only a serve is attached to the rally; other rally action kinds leave the rally unchanged.
    /// </summary>
    public void AddRallyAction(IRallyAction gameAction, RallyAction rally)
    {
        if (gameAction is ServeAction serve)
        {
            rally.Serve = serve;
        }
    }

    /// <summary>
    /// The rally is found through the action's RallyId and returned even when the action is not a
    /// serve. For a serve, the current serve is moved to the deleted lookup and cleared, which
    /// assumes one is set.
    /// </summary>
    public void DeleteRallyAction(IRallyAction gameAction, out RallyAction rally)
    {
        rally = GetGameAction<RallyAction>(gameAction.RallyId);
        if (gameAction is ServeAction)
        {
            AddDeletedChildGameAction(rally.Serve!);
            rally.Serve = null;
        }
    }

    /// <summary>
    /// Records the point as deleted, then clears the parent's point through UpdateGameAction, so
    /// the parent's court state and score are recomputed. The parent must be a score-changing
    /// action, or the cast throws.
    /// </summary>
    public IGameAction DeletePointActionFromRally(PointAction point, Guid parentActionId)
    {
        AddDeletedChildGameAction(point);
        return UpdateGameAction<IScoreChangingGameAction>(parentActionId, x => x.Point = null);
    }

    public bool TryGetRallyAction<T>(Guid actionId, [NotNullWhen(true)] out T? action)
        where T : class, IRallyAction
    {
        action = default;
        // Only serves attached to rallies are searched. The result is false when no rally's serve
        // has the id or when that serve is not a T.
        var rallyToUpdate = Actions.OfType<RallyAction>().FirstOrDefault(a => a.Serve?.Id == actionId);
        if (rallyToUpdate?.Serve?.Id == actionId)
            action = rallyToUpdate?.Serve as T;

        return action != null;
    }

    /// <summary>
    /// Scans in list order, checking both rally points and sanction points, and returns the first
    /// point with the id.
    /// </summary>
    public bool TryGetPointById(Guid id, [NotNullWhen(true)] out PointAction? point)
    {
        foreach (var action in Actions)
        {
            if (action is RallyAction { Point: { } } rallyAction && rallyAction.Point.Id == id)
            {
                point = rallyAction.Point;
                return true;
            }

            if (action is SanctionAction { Point: { } } sanctionAction && sanctionAction.Point.Id == id)
            {
                point = sanctionAction.Point;
                return true;
            }
        }

        point = null;
        return false;
    }

    /// <summary>
    /// The point of the rally with the given id, or null when that rally has none.
    /// </summary>
    public PointAction? GetPointByRallyId(Guid rallyId)
        => Actions.OfType<RallyAction>().FirstOrDefault(a => a.Id == rallyId)?.Point;

    /// <summary>
    /// Returns the point of the first score-changing action, in list order, whose point was created
    /// by the given action.
    /// </summary>
    public PointAction? GetPointByCreatedByActionId(Guid createdByActionId)
        => Actions.OfType<IScoreChangingGameAction>().FirstOrDefault(x => x.Point?.CreatedByActionId == createdByActionId)?.Point;

    private void AddDeletedChildGameAction(GameAction gameAction)
        => DeletedActions[gameAction.Id] = gameAction;
}
