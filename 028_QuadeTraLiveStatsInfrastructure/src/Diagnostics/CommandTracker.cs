/*
 * Measures how long each command takes from StartTracking to the first event carrying its
 * correlation id. StartTracking records a start time per correlation id. The event stream
 * subscription calls OnEventReceived, which finishes the matching item once, passes its duration
 * to Instrument.Timing and warns when it exceeds 500 ms. Reset clears all items, and events with
 * no correlation id only produce a warning.
 */
using System;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Infrastructure.Diagnostics
{
    public class CommandTracker
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(CommandTracker));
        private const string MetricName = "CommandExecutionTime";
        private const int MaxWaitTimeMilliSeconds = 500;

        private readonly ConcurrentDictionary<Guid, TrackingItem> _trackingItems = new ConcurrentDictionary<Guid, TrackingItem>();

        public CommandTracker(Aggregation.IEventStreamSubscriber eventStreamSubscriber) {
            eventStreamSubscriber.SubscribeToIndividualEvents(OnEventReceived);
        }

        /// <summary>
        /// Subscribes with the given invocation priority; the single-argument V2 constructor passes
        /// 0.
        /// </summary>
        public CommandTracker(Aggregation.V2.IEventStreamSubscriber eventStreamSubscriber, int invocationPriority) {
            eventStreamSubscriber.SubscribeToIndividualEvents(OnEventReceived, invocationPriority);
        }
        
        public CommandTracker(Aggregation.V2.IEventStreamSubscriber eventStreamSubscriber) : this(eventStreamSubscriber, 0) {}

        public void StartTracking(Command command) {
            // GetOrAdd keeps an existing entry, so a second command with the same correlation id
            // keeps the first one's start time.
            _trackingItems.GetOrAdd(command.CorrelationId, TrackingItem.StartTracking(command));
        }

        public void Reset() {
            _trackingItems.Clear();
        }

        private void OnEventReceived(Event @event) {
            var correlationId = @event.Metadata?.CorrelationId;
            if (correlationId == null) {
                _logger.Warn($"Couldn't track item since CorrelationId is not specified.");
            }
            else {
                if (_trackingItems.TryGetValue(correlationId.Value, out var trackingCommand)) {
                    // Only the first event for a correlation id is timed; later events find the
                    // item finished and are skipped.
                    if (!trackingCommand.IsFinished) {
                        trackingCommand.FinishTracking();

                        var metricContext = MetricContextBuilder.New()
                            .Add("FixtureId", @event.FixtureId)
                            .Add("CorrelationId", correlationId.ToString())
                            .Add("Command", trackingCommand.CommandName)
                            .Build();
                        Instrument.Timing(MetricName, trackingCommand.Duration, metricContext);

                        // For example, an event arriving 620 ms after StartTracking gives a 620 ms
                        // timing and also a warning, since it exceeds 500 ms.
                        if (trackingCommand.Duration > TimeSpan.FromMilliseconds(MaxWaitTimeMilliSeconds))
                        {
                            _logger.Warn($@"
                    Command [{trackingCommand.CommandName}] (FixtureId={@event.FixtureId}, 
                    CorrelationId={trackingCommand.CorrelationId}, 
                    EventSeq={@event.SequenceNo}) execution took: {trackingCommand.Duration}");
                        }
                    }
                }
                else {
                    // Reached for correlation ids never tracked or cleared by Reset.
                    _logger.Warn("Failed to find tracking item for command (CorrelationId={0}).", correlationId);
                }
            }

        }
    }
}
