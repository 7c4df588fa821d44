/*
 * Tracks a fixture's match lifecycle (pregame, running, finished, completed, cancelled) on its
 * action log and announces each change. Every handler first updates the fixture's ActionLogValue
 * and then calls RaiseMatchStateChanged with the value read back from MatchState. Because
 * listeners are notified last, they always see the updated state. The finished case delegates to
 * FinishMatch, so the state it reports is whatever that method leaves. Pregame also replaces the
 * game clock.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    using QuadeTra.LiveStats.Aggregation;

    internal class MatchActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public MatchActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            Dispatcher dispatcher = this.aggregator.EventDispatcher;

            dispatcher.Register<MatchStartedEventDto>(this, HandleEvent);
            dispatcher.Register<MatchFinishedEventDto>(this, HandleEvent);
            dispatcher.Register<MatchCompletedEventDto>(this, HandleEvent);
            dispatcher.Register<MatchCancelledEventDto>(this, HandleEvent);
            dispatcher.Register<PregameStartedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(MatchStartedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            actionFile.MatchState = MatchStateDto.Running;

            // Reading actionFile.MatchState rather than a literal keeps the raised value identical
            // to the stored one.
            this.aggregator.RaiseMatchStateChanged(@event.FixtureId, actionFile.MatchState);
        }

        private void HandleEvent(MatchFinishedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // Unlike the other handlers, the state change is left to FinishMatch, which may update
            // more than MatchState.
            actionFile.FinishMatch();

            this.aggregator.RaiseMatchStateChanged(@event.FixtureId, actionFile.MatchState);
        }

        private void HandleEvent(MatchCompletedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            actionFile.MatchState = MatchStateDto.Completed;

            this.aggregator.RaiseMatchStateChanged(@event.FixtureId, actionFile.MatchState);
        }

        private void HandleEvent(MatchCancelledEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            actionFile.MatchState = MatchStateDto.Cancel;

            this.aggregator.RaiseMatchStateChanged(@event.FixtureId, actionFile.MatchState);
        }

        private void HandleEvent(PregameStartedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            actionFile.MatchState = MatchStateDto.Pregame;

            // A fresh clock object replaces the old one, stopped at zero remaining time and
            // stamped with the event's UTC time.
            actionFile.GameTime.GameClock = new GameClockModel
            {
                IsRunning = false,
                RemainingTime = TimeSpan.Zero,
                TimeStampUtc = @event.UtcEventTime
            };

            this.aggregator.RaiseMatchStateChanged(@event.FixtureId, actionFile.MatchState);
        }
    }
}
