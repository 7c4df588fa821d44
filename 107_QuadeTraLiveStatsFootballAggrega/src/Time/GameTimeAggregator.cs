/*
 * Tracks the current game clock per fixture by handling every dispatched event and picking an
 * ApplyEvent overload from the event's runtime type. Most handled events overwrite the stored
 * time. A phase end also records its action id, so a later edit of that same phase end can correct
 * the time. A deleted period start rewinds to the last logged action, and events with no matching
 * overload leave the value unchanged.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Aggregators.Time
{
    public sealed class GameTimeAggregator : ReadModelAggregatorBase<GameTimeValue>
    {
        private readonly ActionLogAggregator _actionLogAggregator;

        public GameTimeAggregator(
            ActionLogAggregator actionLogAggregator,
            IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber, 0)
        {
            _actionLogAggregator = actionLogAggregator;
            // Registers for the base Event type, so every dispatched event reaches HandleEvent.
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        public TimeSpan GetGameTime(string fixtureId)
        {
            // CreateAggregatedValue sets only FixtureId, so a fixture not yet seen reports a
            // default GameTime of TimeSpan.Zero.
            return GetOrCreateAggregatedValue(fixtureId).GameTime;
        }

        public void HandleEvent(Event @event)
        {
            try
            {
                var game = GetOrCreateAggregatedValue(@event.FixtureId);

                // The dynamic cast defers the overload choice to runtime, so the most specific
                // ApplyEvent for the event's actual type runs, including private and instance
                // overloads.
                ApplyEvent((dynamic)@event, game);
            }
            catch (Exception e)
            {
                // Logs the event type name, then rethrows so the caller still sees the failure.
                Logger.Error(e, "Error applying event: {0}", @event.GetType().Name);
                throw;
            }
        }

        private void ApplyEvent(Event @event, GameTimeValue gameTimeValue)
        {
            // Intentionally do nothing for events that aren't handled
        }

        private static void ApplyEvent(GameActionRegistrationEvent @event, GameTimeValue game)
        {
            game.SetGameTime(@event.GameTime.Time);
        }

        private static void ApplyEvent(StartClockEvent @event, GameTimeValue game)
        {
            game.SetGameTime(@event.GameTime.Time);
        }

        private static void ApplyEvent(StopClockEvent @event, GameTimeValue game)
        {
            game.SetGameTime(@event.GameTime.Time);
        }

        private static void ApplyEvent(ClockSetEvent @event, GameTimeValue game)
        {
            game.SetGameTime(@event.NewGameTime);
        }

        private void ApplyEvent(PeriodStartDeletedEvent @event, GameTimeValue game)
        {
            var lastAction = _actionLogAggregator.GetLastAction(@event.FixtureId);
            // With no logged action, the clock falls back to zero.
            game.SetGameTime(lastAction?.Time ?? System.TimeSpan.Zero);
        }

        private static void ApplyEvent(InGameEvent @event, GameTimeValue game)
        {
            game.SetGameTime(@event.GameTime.Time);
        }

        private static void ApplyEvent(PhaseEndedEvent @event, GameTimeValue game)
        {
            // Storing the action id lets a later PhaseEndEditedEvent for the same action overwrite
            // this time. Any other SetGameTime call clears it.
            game.SetGameTime(@event.GameTime.Time, @event.ActionId);
        }

        /// <summary>
        /// Set the full time of the game to match the new full time of the end of the phase because it was edited.
        /// </summary>
        private static void ApplyEvent(PhaseEndEditedEvent @event, GameTimeValue game)
        {
            // The new time is applied only when the stored action id matches, so edits to a phase
            // end that is no longer the latest time source are ignored.
            game.ActionChangingTimeUpdated(@event.GameTime, @event.GameActionId);
        }

        protected override GameTimeValue CreateAggregatedValue(string fixtureId)
        {
            return new GameTimeValue { FixtureId = fixtureId };
        }

        protected override bool RecreateAggregatedValueOnBootstrap => true;

        protected override void AfterRebootstrap(string fixtureId, GameTimeValue aggregatedValue)
        {
        }
    }
}
