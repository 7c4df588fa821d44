/*
 * Builds a per-fixture game information record for ice hockey from the event stream. The
 * constructor registers one handler per event type with the dispatcher. Each handler looks up the
 * fixture's GameInfoValue by the event's FixtureId, creating it on first use, and passes the
 * relevant event fields to one setter on it. Period setup, start and end events all carry the
 * period's AggregateId, which ties a started or ended period back to the one set up earlier.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo
{
    public class GameInfoAggregator : AggregatorBase<GameInfoValue>
    {
        public GameInfoAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber)
        {
            // Normal and early endings are not told apart here; both handlers pass only the
            // event's UTC time to SetGameEndTime.
            Dispatcher.Register<GameEndedEvent>(this, HandleEvent);
            Dispatcher.Register<GameEndedEarlyEvent>(this, HandleEvent);
            Dispatcher.Register<GameStateChangedEventBase>(this, HandleEvent);
            Dispatcher.Register<PeriodSetUpEventBase>(this, HandleEvent);
            Dispatcher.Register<PeriodStartedEvent>(this, HandleEvent);
            Dispatcher.Register<PeriodEndedEvent>(this, HandleEvent);
            Dispatcher.Register<GameDetailsUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<AttendanceUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<OfficialsUpdatedEvent>(this, HandleEvent);
        }

        private void HandleEvent(GameEndedEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId)
                .SetGameEndTime(@event.UtcEventTime);
        }

        private void HandleEvent(GameEndedEarlyEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId)
                .SetGameEndTime(@event.UtcEventTime);
        }

        private void HandleEvent(GameStateChangedEventBase @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId)
                .SetGameState(@event.GameState);
        }

        /// <summary>
        /// Nothing is recomputed after a replay, so the value holds only what the handlers set
        /// while events were replayed.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, GameInfoValue aggregatedValue)
        {
        }

        /// <summary>
        /// Returns a fresh value that knows only its fixture id; all other state is filled in later
        /// by the handlers.
        /// </summary>
        protected override GameInfoValue CreateAggregatedValue(string fixtureId)
        {
            return new GameInfoValue(fixtureId);
        }

        private void HandleEvent(PeriodSetUpEventBase @event)
        {
            // The period's AggregateId is stored with its sequence number, number and type, so
            // StartPeriod and EndPeriod can later find the period by that id.
            GetOrCreateAggregatedValue(@event.FixtureId)
                .SetUpPeriod(@event.AggregateId, @event.PeriodSequenceNumber, @event.PeriodNumber, @event.PeriodType);
        }

        private void HandleEvent(PeriodStartedEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId)
                .StartPeriod(@event.AggregateId, @event.UtcEventTime);
        }

        private void HandleEvent(PeriodEndedEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId)
                .EndPeriod(@event.AggregateId, @event.UtcEventTime);
        }
        
        private void HandleEvent(GameDetailsUpdatedEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId)
                .UpdateGameDetails(@event.GameDetails);
        }
        
        private void HandleEvent(AttendanceUpdatedEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId)
                .UpdateAttendance(@event.Attendance);
        }

        private void HandleEvent(OfficialsUpdatedEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId).UpdateOfficials(@event.Officials);
        }
    }
}
