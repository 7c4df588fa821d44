using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// Synchronous test double: events go directly to handlers with no sequence checks, bus or
    /// retries.
    /// </summary>
    public sealed class InMemoryEventStreamSubscriber : IEventStreamSubscriber
    {
        private IReadOnlyCollection<Event> _initialEvents;

        // Event subscribers and invocation methods
        public event BootstrappingStatusEventHandler BootstrappingStarted;
        public event BootstrappingStatusEventHandler BootstrappingFinished;
        public event BootstrappingEventHandler Bootstrapping;
        public event BootstrappingCompleteEventHandler BootstrappingComplete;

        private readonly List<Action<Event>> _handlers = new();

        public InMemoryEventStreamSubscriber(IReadOnlyCollection<Event> initialEvents = null)
        {
            _initialEvents = initialEvents;
        }

        public void SubscribeToIndividualEvents(Action<Event> handler)
        {
            _handlers.Add(handler);
        }

        public void Bootstrap(string fixtureId)
        {
            var correlationId = Guid.NewGuid();

            BootstrappingStarted?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));

            BootstrappingEventArgs bootstrappingEventArgs = new(fixtureId, correlationId, _initialEvents);
            Bootstrapping?.Invoke(bootstrappingEventArgs);

            if (bootstrappingEventArgs.ShouldRebootstrap)
            {
                // No retry loop exists here, so a retry request fails loudly instead of leaving a
                // half-built model.
                throw new NotImplementedException("Aggregator requested rebootstrapping, but this is not supported by InMemoryEventStreamSubscriber");
            }

            BootstrappingFinished?.Invoke(new BootstrappingStatusEventArgs(fixtureId, correlationId));
            BootstrappingComplete?.Invoke(new BootstrappingCompleteEventArgs(fixtureId, correlationId, true));
        }

        /// <summary>
        ///  Bootstrap with some mock events (e.g. from a local file)
        /// </summary>
        public void Bootstrap(string fixtureId, IReadOnlyCollection<Event> events)
        {
            // Replaces the stored events, so later parameterless Bootstrap calls replay this set.
            _initialEvents = events;

            Bootstrap(fixtureId);
        }

        public void Start()
        {
            // no-op. Start/stop could be used to disable receiving events from this subscriber
        }

        public void Start(string fixtureId)
        {
            // no-op. Start/stop could be used to disable receiving events from this subscriber
        }

        public void Stop()
        {
            // no-op. Start/stop could be used to disable receiving events from this subscriber
        }


        /// <summary>
        /// Calls handlers in registration order on the caller thread; a throwing handler stops the
        /// rest.
        /// </summary>
        public void PublishEvent(Event @event)
        {
            foreach (var handler in _handlers)
            {
                handler(@event);
            }
        }
    }
}
