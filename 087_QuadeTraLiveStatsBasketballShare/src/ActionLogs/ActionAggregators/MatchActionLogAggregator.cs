/*
 * Drives the match state in each fixture's action log from match-control events. RegisterEvents
 * subscribes one handler per event type on the aggregator's dispatcher. Each handler fetches or
 * creates the fixture's log value and changes its MatchStateModel. It then reports the resulting
 * state through RaiseMatchStateChanged, together with the event's correlation id. The handlers
 * expect the order pregame, start, finish, completion: pregame resets the state model and the game
 * clock, finish records the finish action, and completion relies on that action being present.
 * Cancellation only sets the state.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.MatchState;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;

#nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class MatchActionLogAggregator
{
    private readonly ActionLogAggregator _aggregator;

    public MatchActionLogAggregator(ActionLogAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var eventDispatcher = _aggregator.EventDispatcher;

        eventDispatcher.Register<MatchStartedEventDto>(this, HandleEvent);
        eventDispatcher.Register<MatchFinishedEventDto>(this, HandleEvent);
        eventDispatcher.Register<MatchCompletedEventDto>(this, HandleEvent);
        eventDispatcher.Register<MatchCancelledEventDto>(this, HandleEvent);
        eventDispatcher.Register<PregameStartedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(MatchStartedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        actionLogValue.MatchStateModel.MatchState = MatchStateDto.InPlay;

        _aggregator.RaiseMatchStateChanged(@event.FixtureId, @event.GetCorrelationId(), actionLogValue.MatchStateModel.MatchState);
    }

    private void HandleEvent(MatchFinishedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // FinishMatch decides the resulting MatchState; the value raised below is whatever
        // FinishMatch leaves on the model.
        actionLogValue.FinishMatch();

        // Stores the finish event's metadata so that a later completion can stamp its edit and
        // update times onto it.
        actionLogValue.MatchStateModel.MatchFinishAction = new MatchStateActionModel(
            Metadata.FromRegisteredEvent(@event));

        _aggregator.RaiseMatchStateChanged(
            @event.FixtureId, @event.GetCorrelationId(), actionLogValue.MatchStateModel.MatchState);
    }

    private void HandleEvent(MatchCompletedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        actionLogValue.MatchStateModel.MatchState = MatchStateDto.Confirmed;

        // Requires a prior MatchFinished for this fixture, because MatchFinishAction is only
        // assigned there. A pregame event in between replaces the whole state model and drops it.
        // Both the edit time and the update time become the completion time.
        actionLogValue.MatchStateModel.MatchFinishAction!.Metadata.EditedUtc = @event.UtcEventTime;
        actionLogValue.MatchStateModel.MatchFinishAction!.Metadata.UpdatedUtc = @event.UtcEventTime;

        _aggregator.RaiseMatchStateChanged(
            @event.FixtureId, @event.GetCorrelationId(), actionLogValue.MatchStateModel.MatchState);
    }

    private void HandleEvent(MatchCancelledEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        actionLogValue.MatchStateModel.MatchState = MatchStateDto.Cancelled;

        _aggregator.RaiseMatchStateChanged(
            @event.FixtureId, @event.GetCorrelationId(), actionLogValue.MatchStateModel.MatchState);
    }

    private void HandleEvent(PregameStartedEventDto @event)
    {
        var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // Replacing the model rather than only setting its state also discards any earlier finish
        // action, so a fixture returned to pregame carries no finish metadata.
        actionLogValue.MatchStateModel = new MatchStateModel
        {
            MatchState = MatchStateDto.PreGame
        };

        // A new stopped clock at zero, stamped with the pregame time, gives the clock and period
        // handlers a GameClock to write into.
        actionLogValue.GameTime.GameClock = new GameClockModel
        {
            IsRunning = false,
            RemainingTime = TimeSpan.Zero,
            TimeStampUtc = @event.UtcEventTime
        };

        _aggregator.RaiseMatchStateChanged(
            @event.FixtureId, @event.GetCorrelationId(), actionLogValue.MatchStateModel.MatchState);
    }
}
