using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Instrumentation;

namespace QuadeTra.LiveStats.Aggregation
{
    public abstract partial class ReadModelAggregatorBase<TEvent, TReadModel> : IReadModelAggregator<TReadModel>
        where TEvent : IEvent
        where TReadModel : AggregatedValueBase
    {
        /// <summary>
        /// Holds one read model per fixture id, created on first use.
        /// </summary>
        private readonly ConcurrentDictionary<string, TReadModel> aggregatedValues = new ConcurrentDictionary<string, TReadModel>();

        protected ReadModelAggregatorBase(IEventStreamSubscriber<TEvent> eventStreamSubscriber)
        {
            Guard.ArgumentNotNull(eventStreamSubscriber, nameof(eventStreamSubscriber));

            // GetType gives the concrete subclass, so logs and metrics carry its name.
            Logger = LoggerManager.GetLogger(GetType());
            MetricNameGenerator = MetricNameGenerator.Create(GetType());

            eventStreamSubscriber.SubscribeToIndividualEvents(OnEventReceived);
            eventStreamSubscriber.BootstrappingStarted += args =>
            {
                var aggregatedValue = GetOrCreateAggregatedValue(args.FixtureId);
                // The read model is its own lock, so updates to one fixture are serialized while
                // other fixtures proceed.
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
                // AfterRebootstrap runs inside the lock right after FinishRebootstrapping, so no
                // other locked update sees the model in between.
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

        /// <summary>
        /// Gives each change a fresh correlation id.
        /// </summary>
        protected void RaiseStateChanged(string fixtureId)
        {
            RaiseStateChanged(Guid.NewGuid(), fixtureId);
        }

        protected void RaiseStateChanged(Guid correlationId, string fixtureId)
        {
            // The indexer throws KeyNotFoundException if the fixture has no read model yet. Call
            // only after GetOrCreateAggregatedValue.
            var aggregatedValue = aggregatedValues[fixtureId];
            StateChanged?.Invoke(this, new ReadModelChangedEventArgs<TReadModel>(correlationId, fixtureId, aggregatedValue));
        }

        protected TReadModel GetOrCreateAggregatedValue(string fixtureId)
        {
            // Under concurrent first access CreateAggregatedValue may run more than once, but only
            // one result is kept.
            return aggregatedValues.GetOrAdd(fixtureId, CreateAggregatedValue);
        }

        protected IEnumerable<TReadModel> GetAggregatedValues()
        {
            return aggregatedValues
                .Select(x => x.Value)
                .Where(x => x != null);
        }
        protected ILogger Logger { get; }
        protected MetricNameGenerator MetricNameGenerator { get; }
        protected Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}
