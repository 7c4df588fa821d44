/*
 * Keeps one read model per fixture and feeds events from an event stream subscriber into the
 * protected Dispatcher, which runs whatever handlers were registered on it. Live events go through
 * OnEventReceived, which applies an event only when it is exactly the next sequence number. A gap
 * throws, an older event is dropped, and while a fixture is rebootstrapping live events are only
 * recorded. Bootstrap events go through OnBootstrapping with no sequence checks.
 * OnLastEventBootstrapFinished then compares the last bootstrapped number with the highest one
 * seen and asks for another pass if live events got ahead. Each read model is used as its own lock
 * while its state changes.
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
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Aggregation.V2
{
    /// <summary>
    /// Base class for read model aggregators.
    ///
    /// Read model aggregators subscribe to receive events for all registered fixtures and keep a
    /// per-fixture report of data aggregated from these events.
    /// </summary>
    public abstract class ReadModelAggregatorBase<TReadModel> : IReadModelAggregator<TReadModel> where TReadModel : AggregatedValueBase
    {
        /// <summary>
        /// Keyed by fixture ID. Entries are created on first use by GetOrCreateAggregatedValue.
        /// </summary>
        private readonly ConcurrentDictionary<string, TReadModel> _aggregatedValues = new ConcurrentDictionary<string, TReadModel>();

        /// <inheritdoc/>
        public event EventHandler<ReadModelChangedEventArgs<TReadModel>> StateChanged;

        protected Dispatcher Dispatcher { get; } = new Dispatcher();
        protected abstract TReadModel CreateAggregatedValue(string fixtureId);

        protected ILogger Logger { get; }

        /// <summary>
        /// Generates metrics names.
        /// </summary>
        protected MetricNameGenerator MetricNameGenerator { get; }
        protected abstract void AfterRebootstrap(string fixtureId, TReadModel aggregatedValue);

        /// <summary>
        /// Provides a toggle to recreate the aggregated value at bootstrap. The default behaviour is to not
        /// recreate, which results in the pre-existing aggregated value being reused and rebootstrapped.
        /// </summary>
        protected virtual bool RecreateAggregatedValueOnBootstrap => false;

        /// <summary>
        /// Both subscribers shown order handlers by descending priority, so a higher
        /// invocationPriority makes OnEventReceived run before lower-priority handlers for the same
        /// event.
        /// </summary>
        protected ReadModelAggregatorBase(IEventStreamSubscriber eventStreamSubscriber, int invocationPriority = 0)
        {
            Guard.ArgumentNotNull(eventStreamSubscriber, nameof(eventStreamSubscriber));

            Logger = LoggerManager.GetLogger(GetType());
            MetricNameGenerator = MetricNameGenerator.Create(GetType(), "-");

            eventStreamSubscriber.SubscribeToIndividualEvents(OnEventReceived, invocationPriority);

            eventStreamSubscriber.BootstrappingStarted += OnBootstrappingStarted;
            eventStreamSubscriber.Bootstrapping += OnBootstrapping;
            eventStreamSubscriber.LastEventBootstrapFinished += OnLastEventBootstrapFinished;
            eventStreamSubscriber.BootstrappingFinished += OnBootstrappingFinished;
        }

        private void OnBootstrapping(BootstrappingEventArgs e)
        {
            // Bootstrap events skip the sequence checks and go straight to the dispatcher. Their
            // sequence numbers are accounted for once, through LastEventBootstrapFinished.
            Dispatcher.Send(this, e.Event);
        }

        private void OnBootstrappingStarted(BootstrappingStatusEventArgs args)
        {
            // Removing the entry first makes GetOrCreateAggregatedValue below build a fresh read
            // model through CreateAggregatedValue, so replayed events land on empty state.
            if (RecreateAggregatedValueOnBootstrap)
            {
                TryDeleteAggregatedValue(args.FixtureId, out _);
            }

            var aggregate = GetOrCreateAggregatedValue(args.FixtureId);
            lock (aggregate)
            {
                aggregate.StartRebootstrapping();
            }
        }

        private void OnLastEventBootstrapFinished(LastEventBootstrapFinishedEventArgs e)
        {
            var aggregate = GetOrCreateAggregatedValue(e.FixtureId);
            lock (aggregate)
            {
                // The last bootstrapped number becomes the applied position, so after this pass
                // the next live event accepted is LastSequenceNo + 1.
                aggregate.TrackLatestAppliedEventSequenceNo(e.LastSequenceNo);
                aggregate.TrackLatestEventDuringRebootstrapping(e.LastSequenceNo);
                // Worked case: if the bootstrap ends at 40 but HighestReceivedSequenceNo is 43,
                // another pass is requested. At 40 or lower, the return leaves ShouldRebootstrap
                // false.
                if (e.LastSequenceNo >= aggregate.HighestReceivedSequenceNo)
                {
                    return; // All is well
                }

                // Events were applied since rebootstrapping started; now we're missing more events, so rebootstrap again
                e.ShouldRebootstrap = true;
                Logger.Notice(
                    "During bootstrapping of {0} ignored event with higher sequence no ({1}) than last consumed ({2}). Restarting.",
                    e.FixtureId, aggregate.HighestReceivedSequenceNo, e.LastSequenceNo
                );
            }
        }

        private void OnBootstrappingFinished(BootstrappingStatusEventArgs e)
        {
            var aggregate = GetOrCreateAggregatedValue(e.FixtureId);
            lock (aggregate)
            {
                // AfterRebootstrap runs under the same lock, so derived code sees the finished
                // read model before any waiting live event can be applied to it.
                aggregate.FinishRebootstrapping();
                AfterRebootstrap(e.FixtureId, aggregate);
            }

            Logger.Info("Rebootstrap complete for Fixture: {0}, Correlation Id: {1}", e.FixtureId, e.CorrelationId);
        }

        protected void RaiseStateChanged(string fixtureId)
        {
            RaiseStateChanged(Guid.NewGuid(), fixtureId);
        }

        protected void RaiseStateChanged(Guid correlationId, string fixtureId)
        {
            // The indexer throws KeyNotFoundException when the fixture has no entry, for example
            // after TryDeleteAggregatedValue.
            var aggregatedValue = _aggregatedValues[fixtureId];
            StateChanged?.Invoke(this, new ReadModelChangedEventArgs<TReadModel>(correlationId, fixtureId, aggregatedValue));
        }

        private void OnEventReceived(Event @event)
        {
            var fixtureId = @event.FixtureId;
            var metaData = BuildMetricContextForEvent(@event);

            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(), metaData))
            {
                var aggregate = GetOrCreateAggregatedValue(fixtureId);
                lock (aggregate)
                {
                    if (aggregate.IsRebootstrapping)
                    {
                        // Ignore events when we're rebootstrapping (for perf reasons)
                        Logger.Debug("Bootstrapping in progress: ignoring event no {0} for fixture '{1}'", @event.SequenceNo, fixtureId);

                        // Keep track of the last event we've seen so we can decide whether to rebootstrap again later
                        aggregate.TrackLatestEventDuringRebootstrapping(@event.SequenceNo);
                        return;
                    }

                    // Worked case: with LastEventSequenceNo at 10, only event 11 is applied. Event
                    // 12 or higher throws, and in EventStreamSubscriber.DispatchEvents that
                    // exception starts a bootstrap for the fixture on a new task. Event 10 or
                    // lower is dropped.
                    var nextExpectedSequenceNo = aggregate.LastEventSequenceNo + 1;
                    if (@event.SequenceNo > nextExpectedSequenceNo)
                    {
                        // We've missed an event; need to rebootstrap
                        throw new EventStreamSequenceException(this, @event.SequenceNo, nextExpectedSequenceNo);
                    }
                    
                    if (@event.SequenceNo < nextExpectedSequenceNo)
                    {
                        // We're behind where we should be. The event must have been bootstrapped during a previous rebootstrap attempt.
                        Logger.Debug("Event sequence number lower than expected. Ignoring event no {0} for fixture '{1}'", @event.SequenceNo, fixtureId);
                        return;
                    }

                    // The sequence number is recorded only after dispatch returns. If a handler
                    // throws, the event is not counted as applied and the exception reaches the
                    // subscriber.
                    Dispatcher.Send(this, @event);
                    aggregate.TrackLatestAppliedEventSequenceNo(@event.SequenceNo);
                }
            }
        }

        private MetricContext BuildMetricContextForEvent(Event @event)
        {
            return MetricContextBuilder.New()
                .Add("FixtureId", @event.FixtureId)
                .Add("EventType", @event.GetType().Name)
                .Build();
        }

        /// <summary>
        /// Gets the existing aggregated value object, or creates and registers a new one.
        /// </summary>
        protected TReadModel GetOrCreateAggregatedValue(string fixtureId)
        {
            // Under contention GetOrAdd can call CreateAggregatedValue more than once, but only
            // one result is stored and every caller gets that one.
            return _aggregatedValues.GetOrAdd(fixtureId, CreateAggregatedValue);
        }

        protected IEnumerable<TReadModel> GetAggregatedValues()
        {
            // Lazily enumerated over the live dictionary, so fixtures added or removed while the
            // caller iterates may or may not appear.
            return _aggregatedValues.Select(x => x.Value).Where(x => x != null);
        }

        protected bool TryDeleteAggregatedValue(string fixtureId, out TReadModel model)
        {
            return _aggregatedValues.TryRemove(fixtureId, out model);
        }

        protected TReadModel RecreateAggregatedValue(string fixtureId)
        {
            if (!TryDeleteAggregatedValue(fixtureId, out _))
            {
                // Returns null, the default for this class-constrained type, when there was no
                // entry to delete, instead of creating one.
                return default;
            }
            return GetOrCreateAggregatedValue(fixtureId);
        }
    }
}
