/*
 * Event store contract keyed by fixture id: append, replace, load, delete, sequence lookup and
 * cache clearing, plus an EventsStored notification.
 */
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Domain;

public delegate void EventsStoredHandler(string fixtureId, Event[] events);

public interface IEventStore
{
    /// <summary>
    /// AggregateRepository.Store passes only an aggregate's pending transaction events here.
    /// </summary>
    void Store(string fixtureId, Event[] events);
    void Replace(string fixtureId, Event[] events);
    Event[] Load(string fixtureId);
    int GetLastSequenceNo(string fixtureId);
    event EventsStoredHandler EventsStored;
    void Delete(string fixtureId);
    void ClearCache(string fixtureId);
}
