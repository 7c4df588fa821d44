/*
 * Measures how long a command takes until the first event with its correlation id arrives.
 * StartTracking records a start time keyed by that correlation id. The event-stream subscription
 * calls OnEventReceived, which removes the matching entry, stamps its end time, reports the
 * duration as a timing metric and logs a warning past 250 ms. The dictionary is concurrent because
 * tracking starts on the sending side while events arrive through the subscriber callback.
 */
using System;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Utils;
using QuadeTra.Logging;
using DataContractsCommands = QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Football.Hubs.Diagnostics
{
    public class DiagnosticsAggregator
    {
        private static readonly TimeSpan _commandExecutionTimeThreshold = TimeSpan.FromMilliseconds(250);
        
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(DiagnosticsAggregator));
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(DiagnosticsAggregator));

        private readonly ConcurrentDictionary<Guid, TrackingItem> _trackingItems = new ConcurrentDictionary<Guid, TrackingItem>();

        public DiagnosticsAggregator(IEventStreamSubscriber eventStreamSubscriber)
        {
            eventStreamSubscriber.SubscribeToIndividualEvents(OnEventReceived, 0);
        }

        private void OnEventReceived(DataContracts.Events.Event @event)
        {
            // TryRemove means only the first event carrying a correlation id is timed. Later
            // events of the same chain, and events whose command was never tracked, end in this
            // debug branch.
            if (!_trackingItems.TryRemove(@event.Metadata.CorrelationId, out var trackingItem))
            {
                _logger.Debug("Failed to find tracking item for command chain (CorrelationId={0}).", @event.Metadata.CorrelationId);
                return;
            }

            trackingItem.FinishTracking();
            _logger.Debug("Finished tracking command chain (CorrelationId={0})", trackingItem.CorrelationId);

            var metricContext = MetricContextBuilder.New().Add("FixtureId", @event.FixtureId)
                .Add("CorrelationId", @event.Metadata.CorrelationId.ToString()).Build();
            Instrument.Timing(_metricNameGenerator.ReflectedName(), trackingItem.Duration, metricContext);
            
            // Example: a start stamped at t and an end at t + 300 ms give 300 ms, which is above
            // the 250 ms threshold, so a warning is logged; at 200 ms only the timing metric is
            // emitted.
            if (trackingItem.Duration > _commandExecutionTimeThreshold)
            {
                _logger.Warn("Command [{0}] (FixtureId={1}, CorrelationId={2}, EventSeq={3}) execution took: {4}",
                    trackingItem.CommandName, @event.FixtureId, trackingItem.CorrelationId, @event.SequenceNo, trackingItem.Duration);
            }
        }

        public void StartTracking(DataContractsCommands.Command command)
        {
            var commandName = command.GetType().Name;

            // GetOrAdd keeps an existing entry for a repeated correlation id, so its original
            // start time stands; the new TrackingItem is still created as the argument and then
            // discarded.
            _trackingItems.GetOrAdd(command.CorrelationId, TrackingItem.StartTracking(commandName, command.CorrelationId));
            _logger.Debug("Started tracking command chain (CorrelationId={0})", command.CorrelationId);
        }

        private class TrackingItem
        {
            public Guid CorrelationId { get; }
            public DateTime StartTimestampUtc { get; }
            public string CommandName { get; }
            public DateTime? EndTimestampUtc { get; private set; }

            /// <summary>
            /// Before FinishTracking is called, this reports the time elapsed so far against the
            /// current clock; afterwards it is fixed at end minus start.
            /// </summary>
            public TimeSpan Duration
            {
                get
                {
                    if (!EndTimestampUtc.HasValue)
                        return DateTime.UtcNow - StartTimestampUtc;

                    return EndTimestampUtc.Value - StartTimestampUtc;
                }
            }

            private TrackingItem(string commandName, Guid correlationId, DateTime startTimestampUtc)
            {
                CommandName = commandName;
                CorrelationId = correlationId;
                StartTimestampUtc = startTimestampUtc;
            }

            public static TrackingItem StartTracking(string commandName, Guid correlationId)
            {
                return new TrackingItem(commandName, correlationId, DateTime.UtcNow);
            }

            public void FinishTracking()
            {
                EndTimestampUtc = DateTime.UtcNow;
            }
        }
    }
}
