/*
 * Implements the subscriber contract without a bus. Replayed events come only from the collection
 * given at construction or to Bootstrap, and live events come only from PublishEvent. Bootstrap
 * raises Started, typed and untyped Bootstrapping, Finished and Complete synchronously and reports
 * success. Start and Stop do nothing.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Aggregation
{
    public class InMemoryEventStreamSubscriber<TEvent> : IEventStreamSubscriber<TEvent>
        where TEvent : IEvent
    {
        /// <summary>
        /// Typed handlers and wrapped untyped handlers share one list and are called in
        /// registration order.
        /// </summary>
        private readonly List<Action<TEvent>> handlers = new List<Action<TEvent>>();

        private IReadOnlyCollection<TEvent> initialEvents;

        public event BootstrappingStatusEventHandler BootstrappingStarted;

        public event BootstrappingStatusEventHandler BootstrappingFinished;

        public event BootstrappingEventHandler<TEvent> Bootstrapping;

        public event BootstrappingCompleteEventHandler BootstrappingComplete;

        // The untyped members of IEventStreamSubscriber, for aggregators built on the untyped base.
        private BootstrappingEventHandler untypedBootstrapping;

        event BootstrappingEventHandler IEventStreamSubscriber.Bootstrapping
        {
            add => untypedBootstrapping += value;
            remove => untypedBootstrapping -= value;
        }

        void IEventStreamSubscriber.SubscribeToIndividualEvents(Action<DataContracts.Events.Event> handler)
        {
            // Wraps the untyped handler so events that are not DataContracts.Events.Event are
            // skipped silently.
            handlers.Add(e => { if (e is DataContracts.Events.Event @event) handler(@event); });
        }

        public InMemoryEventStreamSubscriber(IReadOnlyCollection<TEvent> initialEvents = null)
        {
            this.initialEvents = initialEvents;
        }

        public void SubscribeToIndividualEvents(Action<TEvent> handler)
        {
            handlers.Add(handler);
        }

        public void Bootstrap(string fixtureId)
        {
            var correlationId = Guid.NewGuid();
            BootstrappingStarted?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));

            // A null initialEvents becomes an empty array in the typed args, while the untyped
            // args receive null through the ?. below.
            var eventArgs = new BootstrappingEventArgs<TEvent>(fixtureId, correlationId, initialEvents);

            Bootstrapping?.Invoke(eventArgs);

            var untypedEventArgs = new BootstrappingEventArgs(fixtureId, correlationId, initialEvents?.OfType<DataContracts.Events.Event>().ToArray());
            untypedBootstrapping?.Invoke(untypedEventArgs);

            // A retry request throws here, so Finished and Complete are not raised for that call.
            if (eventArgs.ShouldRebootstrap || untypedEventArgs.ShouldRebootstrap)
            {
                throw new NotImplementedException(
                    $"Aggregator requested rebootstrapping, but this is not supported by {nameof(InMemoryEventStreamSubscriber<TEvent>)}");
            }

            BootstrappingFinished?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));

            BootstrappingComplete?.Invoke(new BootstrappingCompleteEventArgs(fixtureId, correlationId, true));
        }

        public void Bootstrap(string fixtureId, IReadOnlyCollection<TEvent> events)
        {
            // Replaces the stored events for later Bootstrap(fixtureId) calls as well.
            initialEvents = events;
            Bootstrap(fixtureId);
        }

        public void Start()
        {
            
        }

        public void Start(string fixtureId)
        {
            
        }

        public void Stop()
        {
            
        }

        public void PublishEvent(TEvent @event)
        {
            // Runs handlers synchronously; an exception from one handler stops the later ones and
            // reaches the caller.
            handlers.ForEach(x => x(@event));
        }
    }
}
