/*
 * Applies a set's lifecycle events (initialized, started, ended, confirmed) to a fixture's state
 * and publishes the results. Each handler fetches the fixture's value from the aggregator, changes
 * that set's entry in value.Gameset and, except for initialization, the action log. It then raises
 * events on other handlers reached through the aggregator (ScoreboardEvents, GameActionsEvents)
 * before raising its own event. Set numbers index value.Gameset.Gamesets, so a set's entry must be
 * added on initialization before its start, end or confirmation is handled. The constructor
 * registers this handler on the aggregator, and RegisterEvents subscribes it to the dispatcher.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class GamesetEventHandler : IEventHandler, IGamesetEvents
{
    private readonly SharedActionAggregator _aggregator;
    private readonly CountRecalculationService _countRecalculationService;

    public GamesetEventHandler(SharedActionAggregator aggregator, CountRecalculationService countRecalculationService)
    {
        _aggregator = aggregator;
        _countRecalculationService = countRecalculationService;
        // Publishing itself as GamesetEvents lets other code raise or subscribe to these set
        // events through the aggregator.
        _aggregator.GamesetEvents = this;
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;
        dispatcher.Register<GamesetInitializedEvent>(this, HandleEvent);
        dispatcher.Register<GamesetStartedEvent>(this, HandleEvent);
        dispatcher.Register<GamesetEndedEvent>(this, HandleEvent);
        dispatcher.Register<GamesetConfirmedEvent>(this, HandleEvent);
    }

    public event EventHandler<GamesetInitializedEventArgs> GamesetInitialized;
    public event EventHandler<GamesetStartedEventArgs> GamesetStarted;
    public event EventHandler<GamesetEndedEventArgs> GamesetEnded;
    public event EventHandler<GamesetConfirmedEventArgs> GamesetConfirmed;

    public void RaiseGamesetInitialized(VolleyballEvent @event, bool isRebootstrapping)
    {
        var eventArgs = new GamesetInitializedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));

        GamesetInitialized?.Invoke(this, eventArgs);
    }

    public void RaiseGamesetStarted(VolleyballEvent @event, bool isRebootstrapping)
    {
        var eventArgs = new GamesetStartedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));

        GamesetStarted?.Invoke(this, eventArgs);
    }

    public void RaiseGamesetEnded(VolleyballEvent @event, bool isRebootstrapping)
    {
        var eventArgs = new GamesetEndedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));

        GamesetEnded?.Invoke(this, eventArgs);
    }

    public void RaiseGamesetConfirmed(VolleyballEvent @event, bool isRebootstrapping)
    {
        var eventArgs = new GamesetConfirmedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));

        GamesetConfirmed?.Invoke(this, eventArgs);
    }

    private void HandleEvent(GamesetInitializedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // This is the only handler here that calls AddGameset, so the start, end and confirm
        // handlers depend on this event having come first for the same set number.
        value.Gameset.AddGameset(@event.GamesetNumber, @event.IsTiebreak);

        // The score is reset to zero and published before GamesetInitialized is raised, so its
        // subscribers already see a zeroed scoreboard for the new set.
        value.GameScore.Scoreboard.Score = Score.Zero;
        _aggregator.ScoreboardEvents.RaiseScoreboardUpdated(@event, value.IsRebootstrapping, value.GameScore.Scoreboard.Score);

        // Substitution and challenge counts are recalculated for the new set number, after the set
        // has been added.
        _countRecalculationService.RecalculateSubstitutionCount(@event, @event.GamesetNumber);
        _countRecalculationService.RecalculateChallengeCount(@event, @event.GamesetNumber);

        RaiseGamesetInitialized(@event, value.IsRebootstrapping);
    }

    private void HandleEvent(GamesetStartedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Only set 1 carries the game's start time from setup; every later set gets the type's
        // default value.
        var gameStartTime = @event.GamesetNumber == 1 ? value.Setup.GameStartTime : default;
        var newAction = new StartGamesetAction(@event.StartGamesetActionId, @event.UtcEventTime, @event.GamesetNumber, @event.UtcEventTime)
        {
            GameStartTime = gameStartTime
        };

        // The game state is set to InProgress on every set start, not only the first.
        value.Setup.GameState = Domain.Shared.GameState.InProgress;

        value.Gameset.Gamesets[@event.GamesetNumber].State = GamesetState.Started;
        value.Gameset.Gamesets[@event.GamesetNumber].StartTimeUtc = @event.UtcEventTime;

        // The last action is read before the new one is added, so the added-after event names its
        // predecessor; on an empty log the id passed is null.
        var lastGameAction = value.ActionLog.GetLastGameActionOrDefault();
        value.ActionLog.AddGameAction(newAction);

        _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(@event, value.IsRebootstrapping, lastGameAction?.Id, newAction);

        RaiseGamesetStarted(@event, value.IsRebootstrapping);
    }

    private void HandleEvent(GamesetEndedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // The end action records why the set ended and who won, with the event time given both as
        // action time and end time.
        var newAction = new EndGamesetAction(@event.EndGamesetActionId, @event.UtcEventTime, @event.GamesetNumber, @event.UtcEventTime, @event.Reason, @event.Winner);

        var lastGameAction = value.ActionLog.GetLastGameActionOrDefault();
        value.ActionLog.AddGameAction(newAction);

        value.Gameset.Gamesets[@event.GamesetNumber].State = GamesetState.Ended;

        _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(@event, value.IsRebootstrapping, lastGameAction?.Id, newAction);

        RaiseGamesetEnded(@event, value.IsRebootstrapping);
    }

    private void HandleEvent(GamesetConfirmedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // The end action is found by the event's EndGamesetActionId and given the confirm time;
        // the returned action is then published as updated.
        var gameAction = value.ActionLog.UpdateGameAction<EndGamesetAction>(@event.EndGamesetActionId, x => { x.GamesetConfirmEndTime = @event.UtcEventTime; });

        value.Gameset.Gamesets[@event.GamesetNumber].State = GamesetState.Confirmed;

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, gameAction);

        RaiseGamesetConfirmed(@event, value.IsRebootstrapping);
    }
}
