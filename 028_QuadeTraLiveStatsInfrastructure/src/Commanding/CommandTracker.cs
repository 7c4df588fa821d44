/*
 * Measures how long a command chain takes, from sending until the first event with the same
 * correlation id arrives. StartTracking stores a start time in a concurrent dictionary keyed by
 * correlation id. The event handler subscribed in the constructor removes that entry, stamps its
 * end time, emits a timing metric tagged with fixture and correlation ids, and logs the duration.
 * Events whose correlation id is not being tracked are logged at debug level and otherwise
 * ignored.
 */
using System.Collections.Concurrent;

namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    using System;

    using QuadeTra.LiveStats.Aggregation;
    using QuadeTra.LiveStats.DataContracts.Events;
    using QuadeTra.LiveStats.Instrumentation;
    using QuadeTra.LiveStats.Instrumentation.Model;
    using QuadeTra.Logging;

    public class CommandTracker
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(CommandTracker));
        private static readonly MetricNameGenerator MetricNameGenerator = MetricNameGenerator.Create(typeof(CommandTracker), "-");

        /// <summary>
        /// Holds one entry per correlation id that is still waiting for its first event.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, TrackingItem> trackingItems =
            new ConcurrentDictionary<Guid, TrackingItem>();

        public CommandTracker(IEventStreamSubscriber eventStreamSubscriber)
        {
            eventStreamSubscriber.SubscribeToIndividualEvents(this.OnEventReceived);
        }
        
        private void OnEventReceived(Event @event)
        {
            TrackingItem trackingItem;
            // A single TryRemove both finds and claims the entry, so a second event with the same
            // id cannot time it again.
            if (!this.trackingItems.TryRemove(@event.Metadata.CorrelationId, out trackingItem))
            {
                Logger.Debug("Failed to find tracking item for command chain (CorrelationId={0}).", @event.Metadata.CorrelationId);
                return;
            }

            // The item is removed, so only the first event in the chain is timed and logged.
            trackingItem.FinishTracking();
            Logger.Debug("Finished tracking command chain (CorrelationId={0})", trackingItem.CorrelationId);

            var metricContext = MetricContextBuilder.New()
                .Add("FixtureId", @event.FixtureId)
                .Add("CorrelationId", @event.Metadata.CorrelationId.ToString())
                .Build();

            // Duration is read after FinishTracking, so the metric and the log line report the
            // same fixed value.
            Instrument.Timing(
                MetricNameGenerator.ReflectedName(),
                trackingItem.Duration,
                metricContext);

            Logger.Notice("Command chain (CorrelationId={0}) execution took: {1}", trackingItem.CorrelationId, trackingItem.Duration);
        }

        public void StartTracking(Guid correlationId)
        {
            // If the id is already tracked, GetOrAdd keeps the earlier start time; the new
            // TrackingItem is still created as an argument and then discarded.
            this.trackingItems.GetOrAdd(correlationId, TrackingItem.StartTracking(correlationId));
            Logger.Debug("Started tracking command chain (CorrelationId={0})", correlationId);
        }

        private class TrackingItem
        {
            private TrackingItem(Guid correlationId, DateTime startTimestampUtc)
            {
                this.CorrelationId = correlationId;
                this.StartTimestampUtc = startTimestampUtc;
            }

            public Guid CorrelationId { get; }

            public DateTime StartTimestampUtc { get; }

            public DateTime? EndTimestampUtc { get; private set; }

            /// <summary>
            /// Before FinishTracking this is the time elapsed so far; afterwards it is fixed. For
            /// example, a start at t and an end 250 ms later give 250 ms.
            /// </summary>
            public TimeSpan Duration
            {
                get 
                {
                    return this.EndTimestampUtc.HasValue
                               ? this.EndTimestampUtc.Value - this.StartTimestampUtc
                               : DateTime.UtcNow - this.StartTimestampUtc;
                }
            }

            public static TrackingItem StartTracking(Guid correlationId)
            {
                return new TrackingItem(correlationId, DateTime.UtcNow);
            }

            public void FinishTracking()
            {
                this.EndTimestampUtc = DateTime.UtcNow;
            }
        }
    }
}
