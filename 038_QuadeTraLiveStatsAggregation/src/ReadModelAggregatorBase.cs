/*
 * Keeps one read model per fixture and builds it from that fixture's events, whether they arrive
 * live or in a rebootstrap snapshot from an event stream subscriber. The constructor hooks
 * OnEventReceived for live events, plus three bootstrapping handlers. Started marks the read model
 * as rebootstrapping, Bootstrapping applies the snapshot and asks for a retry if a newer live
 * event was seen meanwhile, and Finished clears the flag and calls AfterRebootstrap. Live events
 * are applied only in strict sequence order, and all work on one read model is serialized by
 * locking that read model.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Aggregation
{
    public abstract class ReadModelAggregatorBase<TReadModel> : IReadModelAggregator<TReadModel> where TReadModel : AggregatedValueBase
    {
        /// <summary>
        /// Read models keyed by fixture id; a null from CreateAggregatedValue is stored too, and
        /// that fixture's events are then ignored.
        /// </summary>
        private readonly ConcurrentDictionary<string, TReadModel> _aggregatedValues = new();

        /// <summary>
        /// Subclasses register their per-event handlers here; live events and snapshot events are
        /// both sent through it.
        /// </summary>
        protected Dispatcher Dispatcher { get; } = new();

        protected ILogger Logger { get; }

        protected MetricNameGenerator MetricNameGenerator { get; }

        public event EventHandler<ReadModelChangedEventArgs<TReadModel>> StateChanged;

        protected ReadModelAggregatorBase(IEventStreamSubscriber eventStreamSubscriber)
        {
            Guard.ArgumentNotNull(eventStreamSubscriber, nameof(eventStreamSubscriber));
            Logger = LoggerManager.GetLogger(GetType());
            MetricNameGenerator = MetricNameGenerator.Create(GetType(), "-");

            eventStreamSubscriber.SubscribeToIndividualEvents(OnEventReceived);
            eventStreamSubscriber.BootstrappingStarted += args =>
            {
                var aggregatedValue = GetOrCreateAggregatedValue(args.FixtureId);
                if (aggregatedValue == null)
                {
                    return;
                }

                // Locking the read model stops this reset from interleaving with a live event for
                // the same fixture.
                lock (aggregatedValue)
                {
                    aggregatedValue.StartRebootstrapping();
                }
            };

            eventStreamSubscriber.Bootstrapping += e =>
            {
                var aggregatedValue = GetOrCreateAggregatedValue(e.FixtureId);
                if (aggregatedValue == null)
                {
                    return;
                }

                lock (aggregatedValue)
                {
                    var latestSequenceNo = 0;

                    if (e.Events != null && e.Events.Any())
                    {
                        Dispatcher.Send(this, e.Events.AsEnumerable());

                        // The snapshot is taken to be in sequence order, so its last event's
                        // number becomes the applied position; an empty snapshot gives 0.
                        var lastEvent = e.Events.Last();
                        latestSequenceNo = lastEvent.SequenceNo;

                        Logger.Debug("Last event after rebootstrapping: sequence no {0}, fixture '{1}'", lastEvent.SequenceNo, lastEvent.FixtureId);
                    }

                    aggregatedValue.TrackLatestAppliedEventSequenceNo(latestSequenceNo);
                    // Raises the highest seen number to at least the snapshot's end, so the check
                    // below fires only for live events newer than the snapshot. For example, a
                    // snapshot ending at 40, with live event 42 ignored meanwhile, gives 40 < 42
                    // and a retry.
                    aggregatedValue.TrackLatestEventDuringRebootstrapping(latestSequenceNo);

                    if (latestSequenceNo < aggregatedValue.HighestReceivedSequenceNo)
                    {
                        e.ShouldRebootstrap = true;

                        Logger.Notice("During rebootstrapping of {0} ignored event with higher sequence no ({1}) " +
                                     "than last consumed ({2}). Restarting.", e.FixtureId, aggregatedValue.HighestReceivedSequenceNo, latestSequenceNo);
                    }
                }
            };

            eventStreamSubscriber.BootstrappingFinished += args =>
            {
                var aggregatedValue = GetOrCreateAggregatedValue(args.FixtureId);
                if (aggregatedValue == null)
                {
                    return;
                }

                lock (aggregatedValue)
                {
                    aggregatedValue.FinishRebootstrapping();
                    // AfterRebootstrap runs inside the lock after the flag is cleared, so no live
                    // event is applied before it returns.
                    AfterRebootstrap(args.FixtureId, aggregatedValue);
                }

                Logger.Info("Rebootstrap complete for Fixture: {0}, Correlation Id: {1}", args.FixtureId, args.CorrelationId);
            };
        }

        protected void RaiseStateChanged(string fixtureId)
        {
            RaiseStateChanged(Guid.NewGuid(), fixtureId);
        }

        protected void RaiseStateChanged(Guid correlationId, string fixtureId)
        {
            // Throws KeyNotFoundException if the fixture has never been looked up; the value
            // passed on may be null for a fixture that is not aggregated.
            var aggregatedValue = _aggregatedValues[fixtureId];
            StateChanged?.Invoke(this, new ReadModelChangedEventArgs<TReadModel>(correlationId, fixtureId, aggregatedValue));
        }

        private void OnEventReceived(Event @event)
        {
            var fixtureId = @event.FixtureId;
            var metricContext = MetricContextBuilder.New()
                .Add("FixtureId", fixtureId)
                .Add("EventType", @event.GetType().Name)
                .Build();

            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(), metricContext))
            {
                var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

                if (aggregatedValue == null)
                {
                    Logger.Debug($"Aggregation stopped for FixtureId: {fixtureId}. Ignoring event with SequenceNumber: {@event.SequenceNo}.");
                    return;
                }

                lock (aggregatedValue)
                {
                    // Live events that arrive during a rebootstrap are dropped, but their numbers
                    // are remembered for the check in the Bootstrapping handler.
                    if (aggregatedValue.IsRebootstrapping)
                    {
                        Logger.Debug("Bootstrapping in progress: ignoring event no {0} for fixture '{1}'", @event.SequenceNo, fixtureId);

                        aggregatedValue.TrackLatestEventDuringRebootstrapping(@event.SequenceNo);

                        return;
                    }

                    // Example: after event 10, event 11 is applied, 9 or 10 is ignored as already
                    // seen, and 12 throws. A new read model starts at 0, so it expects event 1.
                    var expectedSequenceNo = aggregatedValue.LastEventSequenceNo + 1;

                    if (@event.SequenceNo > expectedSequenceNo)
                    {
                        // The exception leaves this handler; when it comes through
                        // EventStreamSubscriber.DispatchEvents, that method logs it and starts a
                        // rebootstrap of the fixture.
                        throw new EventStreamSequenceException(this, @event.SequenceNo, expectedSequenceNo);
                    }

                    if (@event.SequenceNo < expectedSequenceNo)
                    {
                        Logger.Debug("Event sequence number lower than expected. Ignoring event no {0} for fixture '{1}'", @event.SequenceNo, fixtureId);

                        return;
                    }

                    Dispatcher.Send(this, @event);
                    // Advanced only after the handlers return, so an event whose handler throws is
                    // not counted as applied.
                    aggregatedValue.TrackLatestAppliedEventSequenceNo(@event.SequenceNo);
                }
            }
        }

        protected TReadModel GetOrCreateAggregatedValue(string fixtureId)
        {
            // Under concurrent calls CreateAggregatedValue may run more than once for a fixture,
            // but only one result is stored.
            return _aggregatedValues.GetOrAdd(fixtureId, CreateAggregatedValue);
        }

        protected IEnumerable<TReadModel> GetAggregatedValues()
        {
            // Skips fixtures whose stored value is null.
            return _aggregatedValues.Select(x => x.Value).Where(x => x != null);
        }

        /// <summary>
        /// Returning null stops aggregation for that fixture.
        /// </summary>
        protected abstract TReadModel CreateAggregatedValue(string fixtureId);

        /// <summary>
        /// Called under the read model's lock each time BootstrappingFinished is raised; with
        /// EventStreamSubscriber that happens whether or not the bootstrap succeeded.
        /// </summary>
        protected abstract void AfterRebootstrap(string fixtureId, TReadModel aggregatedValue);
    }
}
