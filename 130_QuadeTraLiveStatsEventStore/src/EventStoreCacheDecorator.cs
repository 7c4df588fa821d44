/*
 * Keeps a per-fixture copy of events in front of another IEventStore, so that reads after the
 * first one come from memory. Writes go to the inner store first, and only then to the cache. If
 * the inner store throws during Store, the whole cache is dropped. A fixture that is missing from
 * the cache is filled by loading it from the inner store. All cache reads and writes share
 * _cacheLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.EventStore
{
    public sealed class EventStoreCacheDecorator : IEventStore
    {
        /// <summary>
        /// Subscriptions are passed straight to the inner store, so handlers receive its events,
        /// not events raised by this class.
        /// </summary>
        public event EventsStoredHandler EventsStored
        {
            add => _eventStore.EventsStored += value;
            remove => _eventStore.EventsStored -= value;
        }

        private readonly IEventStore _eventStore;
        private readonly IDictionary<string, List<Event>> _cache = new Dictionary<string, List<Event>>();
        private readonly object _cacheLock = new();

        public EventStoreCacheDecorator(IEventStore eventStore)
        {
            _eventStore = eventStore;
        }

        public void Store(string fixtureId, Event[] events)
        {
            lock (_cacheLock)
            {
                try
                {
                    _eventStore.Store(fixtureId, events);
                }
                catch
                {
                    // Clears every fixture, not just this one, so the next read of any fixture
                    // reloads it from the inner store.
                    InvalidateCache();
                    throw;
                }

                // If the fixture was not cached, loading it now picks up the events just stored
                // along with the earlier ones.
                LoadCacheAndAppendEvents(fixtureId, events);
            }
        }

        public Event[] Load(string fixtureId)
        {
            // This may fill the cache from the inner store. The list is copied under the lock, so
            // a concurrent Store cannot change it during the copy.
            var eventList = GetCachedEventList(fixtureId);
            lock (_cacheLock)
            {
                return eventList.ToArray();
            }
        }

        public void Delete(string fixtureId)
        {
            _eventStore.Delete(fixtureId);
            // The inner store is deleted first. A failure there leaves the cached entry in place.
            ClearCache(fixtureId);
        }

        public void ClearCache(string fixtureId)
        {
            lock (_cacheLock)
            {
                _cache.Remove(fixtureId);
            }
        }

        private void LoadCacheAndAppendEvents(string fixtureId, ReadOnlySpan<Event> events)
        {            
            if (TryGetCachedEvents(fixtureId, out var eventList))
            {
                eventList.AddRange(events.ToArray());
            }
            else
            {
                LoadCacheFromEventStore(fixtureId);
            }
        }

        private List<Event> GetCachedEventList(string fixtureId)
        {
            return TryGetCachedEvents(fixtureId, out var eventList) ? eventList : LoadCacheFromEventStore(fixtureId);
        }

        private bool TryGetCachedEvents(string fixtureId, out List<Event> eventList)
        {
            lock (_cacheLock)
            {
                return _cache.TryGetValue(fixtureId, out eventList);
            }
        }

        private List<Event> LoadCacheFromEventStore(string fixtureId)
        {
            // The load runs outside the lock. If another caller cached the fixture in the
            // meantime, that list is kept and this load is discarded.
            var events = _eventStore.Load(fixtureId).ToList();
            lock (_cacheLock)
            {
                if (_cache.TryGetValue(fixtureId, out var cached))
                {
                    return cached;
                }
                _cache.Add(fixtureId, events);
            }
            return events;
        }

        private void InvalidateCache()
        {
            lock (_cacheLock)
            {
                _cache.Clear();
            }
        }

        public void Replace(string fixtureId, Event[] events)
        {
            lock (_cacheLock)
            {
                // As with Store, the inner store is replaced first and the cache after it.
                _eventStore.Replace(fixtureId, events);
                // The cache holds its own copy of the array.
                _cache[fixtureId] = [.. events];
            }
        }

        public int GetLastSequenceNo(string fixtureId)
        {
            var eventList = GetCachedEventList(fixtureId);
            lock (_cacheLock)
            {
                // The cast to int? makes Max return null instead of throwing on an empty list, so
                // an empty list gives 0. For numbers 1, 2 and 5 it returns 5.
                return eventList.Max(e => (int?)e.SequenceNo) ?? 0;
            }
        }
    }
}
