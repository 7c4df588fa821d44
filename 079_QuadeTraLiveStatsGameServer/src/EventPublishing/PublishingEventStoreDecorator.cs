/*
 * Wraps an event store so that storing events also publishes them. Every other operation, and the
 * EventsStored event, passes straight through to the inner store.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;


namespace QuadeTra.LiveStats.GameServer.EventPublishing
{
    public sealed class PublishingEventStoreDecorator : IEventStore
    {
        private readonly IEventStore _eventStore;
        private readonly IEventPublisher _eventPublisher;

        public event EventsStoredHandler EventsStored
        {
            // Handlers are attached to the inner store itself, so they fire whenever that store
            // raises the event.
            add { _eventStore.EventsStored += value; }
            remove { _eventStore.EventsStored -= value; }
        }

        public PublishingEventStoreDecorator(IEventStore eventStore, IEventPublisher eventPublisher)
        {
            Guard.ArgumentNotNull(eventStore, nameof(eventStore));
            Guard.ArgumentNotNull(eventPublisher, nameof(eventPublisher));
            _eventStore = eventStore;
            _eventPublisher = eventPublisher;
        }

        public void Replace(string fixtureId, Event[] events)
        {
            // Replace only writes to the inner store; replaced events are not published.
            _eventStore.Replace(fixtureId, events);
        }

        /// <summary>
        /// Explicit implementation, reachable only through an IEventStore reference, as is Store.
        /// </summary>
        Event[] IEventStore.Load(string fixtureId)
        {
            return _eventStore.Load(fixtureId);
        }

        public int GetLastSequenceNo(string fixtureId)
        {
            return _eventStore.GetLastSequenceNo(fixtureId);
        }

        void IEventStore.Store(string fixtureId, Event[] events)
        {
            // The store runs first, so if it throws, nothing is published; if publishing throws,
            // the events are already stored.
            _eventStore.Store(fixtureId, events);
            _eventPublisher.Publish(fixtureId, events);
        }

        public void Delete(string fixtureId)
        {
            _eventStore.Delete(fixtureId);
        }

        public void ClearCache(string fixtureId)
        {
            _eventStore.ClearCache(fixtureId);
        }
    }
}
