/*
 * Keeps events per fixture in a dictionary guarded by _syncRoot. Store numbers each event on
 * append, so the last sequence number always equals the count of stored events. Replace renumbers
 * from 1. ClearCache removes the fixture's data.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.EventStore
{
    public sealed class InMemoryEventStore : IEventStore
    {
        public event EventsStoredHandler EventsStored;

        public void Store(string fixtureId, Event[] events)
        {
            lock (_syncRoot)
            {
                StoreUnlocked(fixtureId, events);
                // Handlers run while the lock is held.
                EventsStored?.Invoke(fixtureId, events);
            }
        }

        private void StoreUnlocked(string fixtureId, ReadOnlySpan<Event> events)
        {
            var storedEvents = GetEvents(fixtureId);
            // Numbering continues from the current count. With 3 events stored, two new events get
            // 4 and 5. The numbers are set on the callers' event objects themselves.
            int sequenceNo = storedEvents.Count;
            foreach (var @event in events)
            {
                @event.SequenceNo = ++sequenceNo;
                storedEvents.Add(@event);
            }
        }

        public void Replace(string fixtureId, Event[] events)
        {
            lock (_syncRoot)
            {
                // After the removal, StoreUnlocked starts numbering from 1. EventsStored is not
                // raised here.
                _storedEvents.Remove(fixtureId);
                StoreUnlocked(fixtureId, events);
            }            
        }

        public Event[] Load(string fixtureId)
        {
            lock (_syncRoot)
            {
                return GetEvents(fixtureId).ToArray();
            }
        }

        public int GetLastSequenceNo(string fixtureId)
        {
            lock (_syncRoot)
            {
                return GetEvents(fixtureId).Count;
            }
        }

        public void Delete(string fixtureId)
        {
            lock (_syncRoot)
            {
                _storedEvents.Remove(fixtureId);
            }
        }

        public void ClearCache(string fixtureId)
        {
            // Here this discards the stored events themselves.
            Delete(fixtureId);
        }

        private List<Event> GetEvents(string fixtureId)
        {           
            if (_storedEvents.TryGetValue(fixtureId, out var result))
            {
                return result;
            }

            // On a miss, an empty list is added, so Load and GetLastSequenceNo on an unknown
            // fixture leave an entry behind.
            result = new List<Event>();
            _storedEvents.Add(fixtureId, result);
            return result;
        }

        private readonly object _syncRoot = new ();
        private readonly IDictionary<string, List<Event>> _storedEvents = new Dictionary<string, List<Event>>();
    }
}
