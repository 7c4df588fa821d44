/*
 * Times each command from the moment it is sent until the first event carrying the same
 * correlation id arrives. StartTracking stores a timestamped item under the command's correlation
 * id, and the event handler subscribed in the constructor removes that item, stamps its end time
 * and reports the duration. The duration is recorded as a timing metric tagged with fixture,
 * correlation id and command name. A warning is logged when the duration exceeds 500 ms. The
 * concurrent dictionary is the only state shared between the sending thread and the event
 * callback.
 */
using System;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Hubs.Diagnostics
{
    public class DiagnosticsAggregator
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(DiagnosticsAggregator));
        private static readonly MetricNameGenerator MetricNameGenerator = MetricNameGenerator.Create(typeof(DiagnosticsAggregator));

        private readonly ConcurrentDictionary<Guid, TrackingItem> trackingItems = new ConcurrentDictionary<Guid, TrackingItem>();

        public DiagnosticsAggregator(IEventStreamSubscriber eventStreamSubscriber)
        {
            // The subscription is made here, so every event from the stream is seen for as long as
            // this aggregator is used.
            eventStreamSubscriber.SubscribeToIndividualEvents(OnEventReceived);
        }

        private void OnEventReceived(Event @event)
        {
            var correlationId = @event.Metadata?.CorrelationId;
            if (correlationId == null)
            {
                Logger.Debug("Couldn't track item since CorrelationId is not specified.");
                return;
            }

            // Removing rather than reading means only the first event per correlation id is
            // measured; later events with that id miss and only log at debug level.
            if (!trackingItems.TryRemove(correlationId.Value, out var trackingItem))
            {
                Logger.Debug("Failed to find tracking item for command (CorrelationId={0}).", correlationId);
                return;
            }

            // Fixing the end time here makes the metric and the warning below report the same
            // Duration.
            trackingItem.FinishTracking();
            Logger.Debug("Finished tracking command [{0}] (CorrelationId={1})", trackingItem.CommandName, trackingItem.CorrelationId);

            var metricContext = MetricContextBuilder.New()
                .Add("FixtureId", @event.FixtureId)
                .Add("CorrelationId", correlationId.ToString())
                .Add("Command", trackingItem.CommandName)
                .Build();

            Instrument.Timing(MetricNameGenerator.ReflectedName(), trackingItem.Duration, metricContext);

            var duration = trackingItem.Duration;
            // The comparison is strict: 750 ms logs a warning, exactly 500 ms does not.
            if (duration > TimeSpan.FromMilliseconds(500))
            {
                Logger.Warn("Command [{0}] (FixtureId={1}, CorrelationId={2}, EventSeq={3}) execution took: {4}",
                    trackingItem.CommandName, @event.FixtureId, trackingItem.CorrelationId, @event.SequenceNo, duration);
            }
        }

        public void StartTracking(Command command)
        {
            // If the id is already tracked, the existing item and its start time are kept and the
            // newly built item is discarded.
            trackingItems.GetOrAdd(command.CorrelationId, TrackingItem.StartTracking(command));
            Logger.Debug("Started tracking command chain (CorrelationId={0})", command.CorrelationId);
        }

        private class TrackingItem
        {
            public string CommandName { get; }
            public Guid CorrelationId { get; }
            private DateTime StartTimestampUtc { get; }
            private DateTime? EndTimestampUtc { get; set; }

            public TimeSpan Duration
            {
                // Before FinishTracking the duration runs up to the current time.
                get { return (EndTimestampUtc ?? DateTime.UtcNow) - StartTimestampUtc; }
            }

            private TrackingItem(string commandName, Guid correlationId, DateTime startTimestampUtc)
            {
                CommandName = commandName;
                CorrelationId = correlationId;
                StartTimestampUtc = startTimestampUtc;
            }

            public static TrackingItem StartTracking(Command command)
            {
                // The name recorded is the runtime type name of the command, not the declared
                // Command type.
                return new TrackingItem(command.GetType().Name, command.CorrelationId, DateTime.UtcNow);
            }

            public void FinishTracking()
            {
                EndTimestampUtc = DateTime.UtcNow;
            }
        }
    }
}
