/*
 * Measures how long a command chain takes, from the moment a command is sent until an event with
 * the same correlation id arrives. StartTracking records a start time in a concurrent map keyed by
 * correlation id. The event stream subscription calls OnEventReceived, which stamps the end time,
 * reports the duration as a timing metric tagged with fixture and correlation ids, and logs it.
 * Events whose id was never started are logged at debug level and ignored.
 */
using System;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Diagnostics
{
    public class DiagnosticsAggregator
    {
        private static readonly Logging.ILogger Logger = Logging.LoggerManager.GetLogger(typeof(DiagnosticsAggregator));

        private static readonly MetricNameGenerator MetricNameGenerator =
            MetricNameGenerator.Create(typeof(DiagnosticsAggregator));

        private readonly ConcurrentDictionary<Guid, TrackingItem> trackingItems = new ConcurrentDictionary<Guid, TrackingItem>();

        public DiagnosticsAggregator([NotNull] IEventStreamSubscriber eventStreamSubscriber)
        {
            // Every event from the stream is cast to EventDto, so a delivered object of any other
            // type throws here.
            eventStreamSubscriber.SubscribeToIndividualEvents(e => OnEventReceived((EventDto)e));
        }

        private void OnEventReceived([NotNull]EventDto @event)
        {
            // Only correlation ids registered through StartTracking are timed, and the entry stays
            // in the map after it is found.
            if (!this.trackingItems.TryGetValue(@event.CorrelationId, out TrackingItem trackingItem))
            {
                Logger.Debug("Failed to find tracking item for command chain (CorrelationId={0}).", @event.CorrelationId);
                return;
            }

            trackingItem.FinishTracking();
            Logger.Debug("Finished tracking command chain (CorrelationId={0})", trackingItem.CorrelationId);

            var metricName = MetricNameGenerator.ReflectedName();
            var metricContext = MetricContextBuilder.New()
                .Add(nameof(@event.FixtureId), @event.FixtureId)
                .Add(nameof(@event.CorrelationId), @event.CorrelationId.ToString())
                .Build();

            Instrument.Timing(metricName, trackingItem.Duration, metricContext);
            
            Logger.Notice(
                "Command chain (CorrelationId={0}) execution took: {1}",
                trackingItem.CorrelationId,
                trackingItem.Duration);
        }

        public void StartTracking(Guid correlationId)
        {
            // GetOrAdd keeps an existing entry, so a repeated id keeps its first start time and
            // the item built for this call is discarded.
            this.trackingItems.GetOrAdd(correlationId, TrackingItem.StartTracking(correlationId));
            Logger.Debug("Started tracking command chain (CorrelationId={0})", correlationId);
        }

        private class TrackingItem
        {
            public Guid CorrelationId { get; }
            private DateTime StartTimestampUtc { get; }
            private DateTime? EndTimestampUtc { get; set; }
            /// <summary>
            /// Until FinishTracking runs, the duration is measured against the current time: an
            /// item started at 10.0 s and read at 12.5 s reports 2.5 s.
            /// </summary>
            public TimeSpan Duration => EndTimestampUtc.HasValue
                ? EndTimestampUtc.Value - StartTimestampUtc
                : DateTime.UtcNow - StartTimestampUtc;

            private TrackingItem(Guid correlationId, DateTime startTimestampUtc)
            {
                CorrelationId = correlationId;
                StartTimestampUtc = startTimestampUtc;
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
