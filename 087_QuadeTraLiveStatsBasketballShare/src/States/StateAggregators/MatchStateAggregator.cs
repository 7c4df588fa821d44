/*
 * Applies match-level control events to each fixture's game state, which is held by a
 * GameStateAggregator. RegisterEvents subscribes one HandleEvent overload per event type on the
 * aggregator's dispatcher. Each handler looks up the fixture's aggregated value and changes its
 * match info, and in some cases its game clock, through update callbacks. It then reports the
 * resulting match state through RaiseMatchStateChanged. The fixture-cleared handler is the only
 * one that raises nothing; it just clears the value.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.State;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using QuadeTra.LiveStats.DataContracts.Events;
using System;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States.StateAggregators;

internal sealed class MatchStateAggregator(GameStateAggregator aggregator)
{
    private readonly GameStateAggregator _aggregator = aggregator;

    /// <summary>
    /// Must run before any event arrives, or no handler here fires. Each type argument binds the
    /// HandleEvent overload whose parameter has that type, and this instance is passed along with
    /// it.
    /// </summary>
    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;
        dispatcher.Register<PregameStartedEventDto>(this, HandleEvent);

        dispatcher.Register<MatchStartedEventDto>(this, HandleEvent);

        dispatcher.Register<MatchFinishedEventDto>(this, HandleEvent);

        dispatcher.Register<MatchEarlyFinishedEventDto>(this, HandleEvent);

        dispatcher.Register<MatchEarlyFinishEditedEventDto>(this, HandleEvent);

        dispatcher.Register<MatchCompletedEventDto>(this, HandleEvent);

        dispatcher.Register<MatchCancelledEventDto>(this, HandleEvent);

        dispatcher.Register<FixtureClearedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(MatchStartedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        // Inside the update callback, the lambda parameter x shadows the local and stands for the
        // match info, not the aggregated value.
        x.UpdateMatchInfo(x => {
            x.StartedTimeStampUtc = @event.UtcEventTime;
            x.MatchState = MatchStateDto.InGame;
            // The start action takes its metadata from a confirmed event, while the finish actions
            // below start from a registered one.
            x.MatchStartAction = new MatchActionModel
            {
                Metadata = Metadata.FromConfirmedEvent(@event),
            };
        });

        // The state is read back after the update, so listeners receive InGame here.
        _aggregator.RaiseMatchStateChanged(@event.FixtureId,
            @event.GetCorrelationId(),
            x.MatchInfo.MatchState);
    }

    private void HandleEvent(MatchFinishedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        // SetMatchEndedPeriod runs before the match info changes. A regular finish leaves the game
        // clock untouched, unlike the early finish below.
        x.SetMatchEndedPeriod();
        x.UpdateMatchInfo(x => {
            x.FinishTimeStampUtc = @event.UtcEventTime;
            x.MatchState = MatchStateDto.Finished;
            x.MatchFinish = FinishStateDto.Regular;
            // MatchCompletedEventDto later stamps ConfirmedUtc on this action.
            x.MatchFinishAction = new MatchActionModel
            {
                Metadata = Metadata.FromRegisteredEvent(@event),
            };
        });

        _aggregator.RaiseMatchStateChanged(@event.FixtureId,
            @event.GetCorrelationId(),
            x.MatchInfo.MatchState);
    }

    private void HandleEvent(MatchEarlyFinishedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.SetMatchEndedPeriod();
        x.UpdateMatchInfo(x => {
            x.FinishTimeStampUtc = @event.UtcEventTime;
            x.EarlyFinishReason = @event.Reason;
            x.MatchState = MatchStateDto.Finished;
            x.MatchFinish = FinishStateDto.Early;
            x.MatchFinishAction = new MatchActionModel
            {
                Metadata = Metadata.FromRegisteredEvent(@event),
            };
        });

        // The clock is stopped at the reported game time. A null GameTime becomes zero, so an
        // early finish sent without a time shows 00:00 remaining.
        x.UpdateGameClock(x => {
            x.IsRunning = false;
            x.RemainingTime = @event.GameTime.GameTime ?? TimeSpan.Zero;
            x.TimeStampUtc = @event.UtcEventTime;
        });

        _aggregator.RaiseMatchStateChanged(@event.FixtureId,
            @event.GetCorrelationId(),
            x.MatchInfo.MatchState);
    }

    private void HandleEvent(MatchEarlyFinishEditedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        // The match state is not changed here, so the raise below repeats the current state. The
        // reason and the clock are updated either way, but the edit timestamps are set only when a
        // finish action exists.
        x.UpdateMatchInfo(x => {
            x.EarlyFinishReason = @event.Reason;
            if (x.MatchFinishAction != null)
            {
                x.MatchFinishAction.Metadata.EditedUtc = @event.UtcEventTime;
                x.MatchFinishAction.Metadata.UpdatedUtc = @event.UtcEventTime;
            }
        });

        x.UpdateGameClock(x => {
            x.IsRunning = false;
            x.RemainingTime = @event.GameTime.GameTime ?? TimeSpan.Zero;
            x.TimeStampUtc = @event.UtcEventTime;
        });

        _aggregator.RaiseMatchStateChanged(@event.FixtureId,
            @event.GetCorrelationId(),
            x.MatchInfo.MatchState);
    }

    private void HandleEvent(MatchCompletedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        // Completed replaces whatever state came before. Without a prior finish action, only the
        // state changes.
        x.UpdateMatchInfo(x => {
            x.MatchState = MatchStateDto.Completed;
            if (x.MatchFinishAction != null)
            {
                x.MatchFinishAction.Metadata.ConfirmedUtc = @event.UtcEventTime;
                x.MatchFinishAction.Metadata.UpdatedUtc = @event.UtcEventTime;
            }
        });

        _aggregator.RaiseMatchStateChanged(@event.FixtureId,
            @event.GetCorrelationId(),
            x.MatchInfo.MatchState);
    }

    private void HandleEvent(MatchCancelledEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateMatchInfo(x => {
            x.MatchState = MatchStateDto.Cancelled;
        });

        _aggregator.RaiseMatchStateChanged(@event.FixtureId,
            @event.GetCorrelationId(),
            x.MatchInfo.MatchState);
    }

    private void HandleEvent(PregameStartedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateMatchInfo(x => {
            x.MatchState = MatchStateDto.PreGame;
        });
        // The clock is reset to the pregame event's time after the state becomes PreGame.
        x.ResetGameClock(@event.UtcEventTime);

        _aggregator.RaiseMatchStateChanged(@event.FixtureId,
            @event.GetCorrelationId(),
            x.MatchInfo.MatchState);
    }

    private void HandleEvent(FixtureClearedEventDto @event)
    {
        // Clears the fixture's value and raises no state change, unlike the other handlers here.
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);
        x.Clear();
    }
}
