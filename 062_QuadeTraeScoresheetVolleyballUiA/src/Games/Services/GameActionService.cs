/*
 * Relays the shared action aggregator's game events to the UI notifiers for a single fixture. The
 * constructor subscribes to the aggregator's event groups. Initialize must then be called with a
 * fixture id: it fetches the shared value that the handlers read and resets the list of flagged
 * actions. Action events are translated and sent to the action notifier. They are then run through
 * GameActionFlagger against the whole action log, and any returned actions are stored and sent as
 * a batch update. Most other handlers build their payload from the shared value at the time of the
 * event, using the event arguments only for the notifier context and, for notes, the note id.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Services;

public class GameActionService : IGameActionService
{
    private readonly GameActionFlagger _gameActionFlagger;
    private readonly IGameActionNotifier _gameActionNotifier;
    private readonly IGameChangesNotifier _gameChangesNotifier;
    private readonly ISharedActionAggregator _sharedActionAggregator;
    /// <summary>
    /// Set by Initialize. Most handlers dereference it with the null-forgiving operator, so such an
    /// event raised before Initialize throws NullReferenceException when the handler reads it.
    /// </summary>
    private ISharedActionValue? _sharedValue;
    /// <summary>
    /// Holds only actions that currently carry at least one flag, one entry per Id, as kept by
    /// UpdateGameActions. The list is passed to every Translate call on incoming actions.
    /// </summary>
    private List<GameAction>? _updatedGameActions;

    public GameActionService(
        IGameActionNotifier gameActionNotifier,
        IGameChangesNotifier gameChangesNotifier,
        ISharedActionAggregator sharedActionAggregator,
        GameActionFlagger gameActionFlagger)
    {
        _gameActionNotifier = gameActionNotifier;
        _gameChangesNotifier = gameChangesNotifier;
        _gameActionFlagger = gameActionFlagger;
        _sharedActionAggregator = sharedActionAggregator;

        // Handlers are attached here, before Initialize runs, so an event raised in between
        // reaches handlers whose shared state is still null.
        _sharedActionAggregator.GameActionsEvents.ActionAddedAfter += HandleActionAddedAfter;
        _sharedActionAggregator.GameActionsEvents.ActionUpdated += HandleActionUpdated;
        _sharedActionAggregator.GameActionsEvents.ActionsUpdated += HandleActionsUpdated;
        _sharedActionAggregator.GameActionsEvents.ActionDeleted += HandleActionDeleted;
        _sharedActionAggregator.ScoreboardEvents.ScoreboardUpdated += HandleScoreboardUpdated;
        _sharedActionAggregator.ScoreboardEvents.EndedGamesetsUpdated += HandleEndedGamesetsUpdated;
        _sharedActionAggregator.SubstitutionEvents.SubstitutionCountUpdated += HandleSubstitutionCountUpdated;
        _sharedActionAggregator.GamesetEvents.GamesetInitialized += HandleGamesetInitialized;
        _sharedActionAggregator.GamesetEvents.GamesetStarted += HandleGamesetStarted;
        _sharedActionAggregator.GamesetEvents.GamesetEnded += HandleGamesetEnded;
        _sharedActionAggregator.GamesetEvents.GamesetConfirmed += HandleGamesetConfirmed;
        _sharedActionAggregator.MatchEvents.MatchStarted += HandleMatchStarted;
        _sharedActionAggregator.MatchEvents.MatchEnded += HandleMatchEnded;
        _sharedActionAggregator.MatchEvents.MatchFinalized += HandleMatchFinalized;
        _sharedActionAggregator.InterruptionEvents.GameInterrupted += HandleGameInterrupted;
        _sharedActionAggregator.ScoreReliabilityEvents.ScoreReliabilityChanged += HandleScoreReliabilityChanged;
        _sharedActionAggregator.GameNoteEvents.GameNoteAdded += HandleGameNoteAdded;
        _sharedActionAggregator.GameNoteEvents.GameNoteUpdated += HandleGameNoteUpdated;
        _sharedActionAggregator.GameNoteEvents.GameNoteDeleted += HandleGameNoteDeleted;
        _sharedActionAggregator.ChallengeEvents.ChallengeCountUpdated += HandleChallengeCountUpdated;
    }

    /// <summary>
    /// Calling this again for another fixture replaces the shared value and discards the previous
    /// flagged-action list.
    /// </summary>
    public void Initialize(string fixtureId)
    {
        _updatedGameActions = [];
        _sharedValue = _sharedActionAggregator.GetSharedValue(fixtureId);
    }

    public IReadOnlyCollection<GameAction> GetUpdatedGameActions()
    {
        // Returns the live list rather than a copy, so a caller holding the reference sees later
        // flag changes; before Initialize the field is null.
        return _updatedGameActions!;
    }

    /// <summary>
    /// Sends the new action positioned after the one identified by AfterId, then reflags.
    /// Reflagging may report further actions as a separate batch.
    /// </summary>
    private void HandleActionAddedAfter(object? sender, GameActionAddedEventArgs @event)
    {
        var context = new NotifierContext(@event);
        var gameAction = @event.GameAction.Translate(_updatedGameActions!);
        _gameActionNotifier.NotifyGameActionAddedAfter(context, @event.AfterId, gameAction);

        UpdateGameActionFlagsAndNotify(context, gameAction);
    }

    private void HandleActionUpdated(object? sender, GameActionUpdatedEventArgs @event)
    {
        var context = new NotifierContext(@event);
        var gameAction = @event.GameAction.Translate(_updatedGameActions!);
        _gameActionNotifier.NotifyGameActionUpdated(context, gameAction);

        // Unlike the add and delete handlers, an update also pushes a fresh scoreboard before
        // reflagging.
        OnScoreboardChanged(@event);
        UpdateGameActionFlagsAndNotify(context, gameAction);
    }

    private void HandleActionsUpdated(object? sender, GameActionsUpdatedEventArgs @event)
    {
        var context = new NotifierContext(@event);
        // ToArray materialises the translations once, so the same instances go to the notifier and
        // to the flagging loop.
        var gameActions = @event.GameActions.Select(x => x.Translate(_updatedGameActions!)).ToArray();
        _gameActionNotifier.NotifyGameActionsUpdated(context, gameActions);

        // Each action is reflagged separately, so one batch event can yield several follow-up
        // NotifyGameActionsUpdated calls, one for each action whose flagging returned results.
        foreach (var gameAction in gameActions)
        {
            UpdateGameActionFlagsAndNotify(context, gameAction);
        }
    }

    private void HandleActionDeleted(object? sender, GameActionDeletedEventArgs @event)
    {
        var context = new NotifierContext(@event);
        // The deleted action still serves as the trigger for reflagging against the log as held in
        // the shared value.
        var gameAction = @event.GameAction.Translate(_updatedGameActions!)!;
        _gameActionNotifier.NotifyGameActionDeleted(context, gameAction);

        UpdateGameActionFlagsAndNotify(context, gameAction);
    }

    private void HandleScoreboardUpdated(object? sender, ScoreUpdatedEventArgs @event)
    {
        OnScoreboardChanged(@event);
    }

    private void HandleSubstitutionCountUpdated(object? sender, SubstitutionCountUpdatedEventArgs @event)
    {
        OnScoreboardChanged(@event);
    }

    private void HandleChallengeCountUpdated(object? sender, ChallengeCountUpdatedEventArgs @event)
    {
        OnChallengeCountUpdated(@event);
    }

    private void HandleEndedGamesetsUpdated(object? sender, EndedGamesetsUpdatedEventArgs @event)
    {
        OnScoreboardChanged(@event);
    }

    private void HandleGamesetInitialized(object? sender, GamesetInitializedEventArgs @event)
    {
        OnScoreboardChanged(@event);
    }

    private void HandleGamesetStarted(object? sender, GamesetStartedEventArgs @event)
    {
        OnScoreboardChanged(@event);
    }

    private void HandleGamesetEnded(object? sender, GamesetEndedEventArgs @event)
    {
        OnScoreboardChanged(@event);
        // The scoreboard goes out first, so listeners of the gameset-ended notification have
        // already received the set state.
        _gameActionNotifier.NotifyGamesetEnded(new NotifierContext(@event));
    }

    private void HandleGamesetConfirmed(object? sender, GamesetConfirmedEventArgs @event)
    {
        OnScoreboardChanged(@event);
    }

    private void HandleMatchStarted(object? sender, MatchStartedEventArgs @event)
    {
        OnGameStateChanged(@event);
    }

    private void HandleMatchEnded(object? sender, MatchEndedEventArgs @event)
    {
        // Match end sends both the scoreboard and the game state, while match start and finalize
        // send only the game state.
        OnScoreboardChanged(@event);
        OnGameStateChanged(@event);
    }

    private void HandleMatchFinalized(object? sender, BaseEventArgs @event)
    {
        OnGameStateChanged(@event);
    }

    private void HandleGameInterrupted(object? sender, InterruptedGameEventArgs @event)
    {
        var context = new NotifierContext(@event);
        // The type is read from the shared setup, not from the event, and is translated to a
        // nullable InterruptionType before it reaches the notifier.
        var interruptionType = _sharedValue!.Setup.InterruptionType.Translate<InterruptionType?>();
        _gameActionNotifier.NotifyGameInterrupted(context, interruptionType);
    }

    private void HandleScoreReliabilityChanged(object? sender, ScoreReliabilityChangedEventArgs @event)
    {
        var context = new NotifierContext(@event);
        var scoreReliabilityType = _sharedValue!.Setup.ScoreReliabilityType.Translate<ScoreReliabilityType>();
        _gameActionNotifier.NotifyScoreReliabilityChanged(context, scoreReliabilityType);
    }

    private void HandleGameNoteAdded(object? sender, GameNoteAddedEventArgs @event)
    {
        var context = new NotifierContext(@event);
        // Single throws InvalidOperationException if no note, or more than one note, has the
        // event's id, so the note must already be in the shared setup when this event fires.
        var gameNote = _sharedValue!.Setup.GameNotes
            .Where(x => x.Id == @event.Id)
            .Select(x => x.Translate<Models.GameNote>())
            .Single();
        _gameActionNotifier.NotifyGameNoteAdded(context, gameNote);
    }

    private void HandleGameNoteUpdated(object? sender, GameNoteUpdatedEventArgs @event)
    {
        var context = new NotifierContext(@event);
        // Same lookup as for an added note, with the same requirement that exactly one note
        // carries the id.
        var gameNote = _sharedValue!.Setup.GameNotes
            .Where(x => x.Id == @event.Id)
            .Select(x => x.Translate<Models.GameNote>())
            .Single();
        _gameActionNotifier.NotifyGameNoteUpdated(context, gameNote);
    }

    private void HandleGameNoteDeleted(object? sender, GameNoteDeletedEventArgs @event)
    {
        var context = new NotifierContext(@event);
        // Only the id is sent, and the shared setup is not consulted.
        _gameActionNotifier.NotifyGameNoteDeleted(context, @event.Id);
    }

    private void OnScoreboardChanged(BaseEventArgs eventArgs)
    {
        var context = new NotifierContext(eventArgs);
        // Reads the state of the set numbered CurrentGamesetNumber. With number 3, it takes
        // Gamesets[3].State, and both 3 and the translated state are stamped onto the translated
        // scoreboard.
        var gamesetState = _sharedValue!.Gameset.Gamesets[_sharedValue.Gameset.CurrentGamesetNumber].State;
        var scoreboard = _sharedValue.GameScore.Scoreboard.Translate<Models.Scoreboard>();
        scoreboard.CurrentGamesetNumber = _sharedValue.Gameset.CurrentGamesetNumber;
        scoreboard.CurrentGamesetState = gamesetState.Translate<Models.GamesetState>();
        _gameActionNotifier.NotifyScoreboardChanged(context, scoreboard);
    }

    private void OnChallengeCountUpdated(BaseEventArgs eventArgs)
    {
        var context = new NotifierContext(eventArgs);

        var scoreboard = _sharedValue!.GameScore.Scoreboard.Translate<Models.Scoreboard>();
        scoreboard.CurrentGamesetNumber = _sharedValue.Gameset.CurrentGamesetNumber;
        // As in OnScoreboardChanged, the set state is filled in from the current gameset, once a
        // set has begun (set number zero has no entry in Gamesets).
        if (_sharedValue.Gameset.CurrentGamesetNumber != 0)
        {
            var gamesetState = _sharedValue.Gameset.Gamesets[_sharedValue.Gameset.CurrentGamesetNumber].State;
            scoreboard.CurrentGamesetState = gamesetState.Translate<Models.GamesetState>();
        }
        // When the number is zero, CurrentGamesetState keeps whatever value Translate gave it.
        _gameActionNotifier.NotifyScoreboardChanged(context, scoreboard);
    }

    private void OnGameStateChanged(BaseEventArgs eventArgs)
    {
        var context = new NotifierContext(eventArgs);
        // Game-state changes go to the changes notifier rather than the action notifier.
        var gameState = _sharedValue!.Setup.GameState.Translate<Models.GameState>();
        _gameChangesNotifier.NotifyGameStateChanged(context, gameState);
    }

    private void UpdateGameActionFlagsAndNotify(NotifierContext context, GameAction gameAction)
    {
        // The whole action log is translated on every call, so the work per incoming event grows
        // with the length of the log.
        var gameActions = _sharedValue!.ActionLog.Actions
            .Select(x => x.Translate(_updatedGameActions!))
            .ToArray();

        // The flagger receives the fixture id, the triggering action and the full translated log,
        // and returns the actions to store and announce.
        var updatedGameActions = _gameActionFlagger.UpdateGameActionFlags(context.FixtureId, gameAction, gameActions);

        // An empty result means nothing is stored and no batch notification goes out.
        if (!updatedGameActions.Any())
        {
            return;
        }

        // The stored list is updated before the notification, so GetUpdatedGameActions called from
        // a listener already reflects this batch.
        UpdateGameActions(updatedGameActions);
        _gameActionNotifier.NotifyGameActionsUpdated(context, updatedGameActions.ToArray());
    }

    private void UpdateGameActions(IReadOnlyCollection<GameAction> updatedGameActions)
    {
        foreach (var updatedGameAction in updatedGameActions)
        {
            // Example: action 7 returned with one flag is added, or replaces its earlier entry. If
            // it is returned later with no flags, it is removed, so the list only ever holds
            // flagged actions.
            if (updatedGameAction.Flags.Any())
            {
                // An action already present is replaced in place, so the stored entry holds the
                // latest flagged instance.
                if (!_updatedGameActions!.Exists(x => x.Id == updatedGameAction.Id))
                {
                    _updatedGameActions!.Add(updatedGameAction);
                }
                else
                {
                    _updatedGameActions[_updatedGameActions.FindIndex(x => x.Id == updatedGameAction.Id)] = updatedGameAction;
                }
            }
            else
            {
                // RemoveAll does nothing when the id is not stored, so unflagged actions never
                // seen before are simply skipped.
                _updatedGameActions!.RemoveAll(x => x.Id == updatedGameAction.Id);
            }
        }
    }
}
