/*
 * Wraps another event store so that replacing a fixture's events first calls the archive store for
 * that fixture. Every other call, including event subscription, is passed straight to the wrapped
 * store. It can be used anywhere an IEventStore is expected.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.EventStore
{
    public class EventStoreArchiveDecorator : IEventStore
    {
        private readonly IEventStore eventStore;
        private readonly IEventArchiveStore eventArchiveStore;

        public EventStoreArchiveDecorator(IEventStore eventStore, IEventArchiveStore eventArchiveStore)
        {
            this.eventStore = eventStore;
            this.eventArchiveStore = eventArchiveStore;
        }

        public void Store(string fixtureId, Event[] events)
        {
            eventStore.Store(fixtureId, events);
        }

        public void Replace(string fixtureId, Event[] events)
        {
            // Archiving runs first, so if it throws, the wrapped store's Replace is never called.
            eventArchiveStore.Archive(fixtureId);
            eventStore.Replace(fixtureId, events);
        }

        public Event[] Load(string fixtureId)
        {
            return eventStore.Load(fixtureId);
        }

        public int GetLastSequenceNo(string fixtureId)
        {
            return eventStore.GetLastSequenceNo(fixtureId);
        }

        /// <summary>
        /// Handlers are attached to the wrapped store's event rather than to this wrapper, so the
        /// wrapped store is what raises them.
        /// </summary>
        public event EventsStoredHandler EventsStored
        {
            add => eventStore.EventsStored += value;
            remove => eventStore.EventsStored -= value;
        }

        public void Delete(string fixtureId)
        {
            eventStore.Delete(fixtureId);
        }

        public void ClearCache(string fixtureId)
        {
            eventStore.ClearCache(fixtureId);
        }
    }
}
