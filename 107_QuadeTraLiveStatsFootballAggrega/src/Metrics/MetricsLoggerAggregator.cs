/*
 * Writes a log notice when a fixture's game-finalized event arrives and ignores every other event.
 * The constructor registers one handler for all Event types. That handler fetches the fixture's
 * empty aggregated value and locks on it. It skips the event while that value is rebootstrapping,
 * then picks the ApplyEvent overload that matches the event's runtime type.
 */
using System;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Aggregators.Metrics
{
    public sealed class MetricsLoggerAggregator : ReadModelAggregatorBase<EmptyAggregatedValue>
    {
        private static ILogger Logger => LoggerManager.GetLogger<MetricsLoggerAggregator>();

        public MetricsLoggerAggregator(IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber)
        {
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        private void HandleEvent(Event @event)
        {
            try
            {
                var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
                lock (aggregatedValue)
                {
                    if (aggregatedValue.IsRebootstrapping)
                        return;

                    // The dynamic cast resolves the overload from the runtime type, so a
                    // GameFinalizedEvent reaches its logging overload and anything else falls to
                    // the no-op generic one.
                    ApplyEvent((dynamic)@event);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Error consuming event.");
            }
        }

        private static void ApplyEvent(Event @event)
        {
            // Generic is empty
        }

        private void ApplyEvent(GameFinalizedEvent @event)
        {
            Logger.Notice($"Finalize event published for {@event.FixtureId}.");
        }


        protected override EmptyAggregatedValue CreateAggregatedValue(string fixtureId)
        {
            return new EmptyAggregatedValue
            {
                FixtureId = fixtureId
            };
        }

        protected override void AfterRebootstrap(string fixtureId, EmptyAggregatedValue aggregatedValue)
        {
            // Generic is empty
        }
    }
}
