/*
 * Keeps one read model per fixture and feeds it from an event stream subscriber. Live events are
 * applied strictly in sequence, and a rebootstrap replays the fixture's full history into the
 * model. The constructor wires the subscriber's Started, Bootstrapping and Finished events to mark
 * the model as rebuilding, replay into it, and end the rebuild before calling AfterRebootstrap.
 * Each model serves as its own lock, so live events and replay never touch one model at the same
 * time. Subclasses create the models, react after a rebuild and publish changes through
 * StateChanged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;

namespace QuadeTra.LiveStats.Aggregation
{
    public abstract partial class ReadModelAggregatorBase<TEvent, TReadModel> : IReadModelAggregator<TReadModel>
        where TEvent : IEvent
        where TReadModel : AggregatedValueBase
    {
        /// <summary>
        /// A fixture maps to null when CreateAggregatedValue returns null; every caller then skips
        /// that fixture, and the stored null makes later events skip it too.
        /// </summary>
        private readonly ConcurrentDictionary<string, TReadModel> aggregatedValues = new ConcurrentDictionary<string, TReadModel>();

        protected ReadModelAggregatorBase(IEventStreamSubscriber<TEvent> eventStreamSubscriber)
        {
            Guard.ArgumentNotNull(eventStreamSubscriber, nameof(eventStreamSubscriber));

            // GetType() gives the concrete subclass, so logs and metrics carry its name.
            Logger = LoggerManager.GetLogger(GetType());
            MetricNameGenerator = MetricNameGenerator.Create(GetType());

            eventStreamSubscriber.SubscribeToIndividualEvents(OnEventReceived);
            // While IsRebootstrapping is set, OnEventReceived only records sequence numbers and
            // does not apply events.
            eventStreamSubscriber.BootstrappingStarted += args =>
            {
                var aggregatedValue = GetOrCreateAggregatedValue(args.FixtureId);
                if (aggregatedValue == null)
                {
                    return;
                }

                lock (aggregatedValue)
                {
                    aggregatedValue.StartRebootstrapping();
                }
            };

            eventStreamSubscriber.Bootstrapping += args =>
            {
                OnBootstrapping(args);
            };

            eventStreamSubscriber.BootstrappingFinished += args =>
            {
                var aggregatedValue = GetOrCreateAggregatedValue(args.FixtureId);
                if (aggregatedValue == null)
                {
                    return;
                }

                // FinishRebootstrapping and AfterRebootstrap share one lock, so no live event is
                // applied between them.
                lock (aggregatedValue)
                {
                    aggregatedValue.FinishRebootstrapping();
                    AfterRebootstrap(args.FixtureId, aggregatedValue);
                }

                Logger.Info("Rebootstrap complete for Fixture: {0}, Correlation Id: {1}", args.FixtureId, args.CorrelationId);
            };
        }

        public event EventHandler<ReadModelChangedEventArgs<TReadModel>> StateChanged;

        protected abstract TReadModel CreateAggregatedValue(string fixtureId);

        protected abstract void AfterRebootstrap(string fixtureId, TReadModel aggregatedValue);

        protected void RaiseStateChanged(string fixtureId)
        {
            RaiseStateChanged(Guid.NewGuid(), fixtureId);
        }

        /// <summary>
        /// The fixture must already have an entry, because the dictionary indexer throws
        /// KeyNotFoundException otherwise; a stored null is passed on as it is.
        /// </summary>
        protected void RaiseStateChanged(Guid correlationId, string fixtureId)
        {
            var aggregatedValue = aggregatedValues[fixtureId];
            StateChanged?.Invoke(this, new ReadModelChangedEventArgs<TReadModel>(correlationId, fixtureId, aggregatedValue));
        }

        /// <summary>
        /// Applies the replayed events and asks for another pass when a live event newer than the
        /// replay was seen meanwhile.
        /// </summary>
        private void OnBootstrapping(BootstrappingEventArgs<TEvent> args)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(args.FixtureId);
            if (aggregatedValue == null)
            {
                return;
            }

            lock (aggregatedValue)
            {
                // Stays 0 for an empty replay, so any higher number recorded during the rebuild
                // triggers another pass.
                var latestSequenceNo = 0;

                if (args.Events != null && args.Events.Any())
                {
                    Dispatcher.Send(this, args.Events.AsEnumerable());

                    // The final element is taken as the latest, so the replay is expected in
                    // ascending sequence order.
                    var lastEvent = args.Events.Last();
                    latestSequenceNo = lastEvent.SequenceNo;

                    Logger.Debug("Last event after rebootstrapping: sequence no {0}, fixture '{1}'", lastEvent.SequenceNo, lastEvent.FixtureId);
                }

                aggregatedValue.TrackLatestAppliedEventSequenceNo(latestSequenceNo);
                aggregatedValue.TrackLatestEventDuringRebootstrapping(latestSequenceNo);

                // Example: the replay ends at 40 while live event 42 arrived during the rebuild;
                // 40 < 42 asks the subscriber for another attempt, and EventStreamSubscriber caps
                // the attempts at five.
                if (latestSequenceNo < aggregatedValue.HighestReceivedSequenceNo)
                {
                    args.ShouldRebootstrap = true;

                    Logger.Notice("During rebootstrapping of {0} ignored event with higher sequence no ({1}) " +
                                  "than last consumed ({2}). Restarting.", args.FixtureId, aggregatedValue.HighestReceivedSequenceNo, latestSequenceNo);
                }
            }
        }

        /// <summary>
        /// Applies a live event in strict sequence: a gap throws, a repeat is dropped, and during a
        /// rebootstrap the event is only counted.
        /// </summary>
        private void OnEventReceived(TEvent @event)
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
                    if (aggregatedValue.IsRebootstrapping)
                    {
                        Logger.Debug("Bootstrapping in progress: ignoring event no {0} for fixture '{1}'", @event.SequenceNo, fixtureId);
                        aggregatedValue.TrackLatestEventDuringRebootstrapping(@event.SequenceNo);
                        return;
                    }

                    // Example: LastEventSequenceNo 7 expects 8; event 9 throws, event 7 or lower
                    // is dropped as a repeat, and event 8 is applied and recorded.
                    var expectedSequenceNo = aggregatedValue.LastEventSequenceNo + 1;

                    if (@event.SequenceNo > expectedSequenceNo)
                    {
                        // If this exception reaches EventStreamSubscriber.DispatchEvents, that
                        // method logs it and rebootstraps the fixture.
                        throw new EventStreamSequenceException(this, @event.SequenceNo, expectedSequenceNo);
                    }

                    if (@event.SequenceNo < expectedSequenceNo)
                    {
                        Logger.Debug("Event sequence number lower than expected. Ignoring event no {0} for fixture '{1}'", @event.SequenceNo, fixtureId);
                        return;
                    }

                    // The event is applied before it is recorded, so if a handler throws, the
                    // number is not advanced and the same event is expected again.
                    Dispatcher.Send(this, @event);
                    aggregatedValue.TrackLatestAppliedEventSequenceNo(@event.SequenceNo);
                }
            }
        }

        protected TReadModel GetOrCreateAggregatedValue(string fixtureId)
        {
            // GetOrAdd may call CreateAggregatedValue more than once for a fixture when first
            // access is concurrent; only one result is stored.
            return aggregatedValues.GetOrAdd(fixtureId, CreateAggregatedValue);
        }

        protected IEnumerable<TReadModel> GetAggregatedValues()
        {
            // Enumerates the live dictionary without taking a snapshot and skips fixtures whose
            // model is null.
            return aggregatedValues
                .Select(x => x.Value)
                .Where(x => x != null);
        }
        protected ILogger Logger { get; }
        protected MetricNameGenerator MetricNameGenerator { get; }
        /// <summary>
        /// Each aggregator has its own dispatcher, and both replayed and live events are sent to
        /// it.
        /// </summary>
        protected Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}
