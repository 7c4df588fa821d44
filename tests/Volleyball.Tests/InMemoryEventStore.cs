using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;

namespace Volleyball.Tests;

/// <summary>
/// Test helper: keeps each fixture's event stream in a list, as the SQLite store keeps it on disk.
/// </summary>
public sealed class InMemoryEventStore : IEventStore
{
    private readonly Dictionary<string, List<Event>> _streams = new();

    public event EventsStoredHandler EventsStored;

    public void Store(string fixtureId, Event[] events)
    {
        Stream(fixtureId).AddRange(events);
        EventsStored?.Invoke(fixtureId, events);
    }

    public void Replace(string fixtureId, Event[] events) => _streams[fixtureId] = events.ToList();

    public Event[] Load(string fixtureId) => Stream(fixtureId).ToArray();

    public int GetLastSequenceNo(string fixtureId) => Stream(fixtureId).Count;

    public void Delete(string fixtureId) => _streams.Remove(fixtureId);

    public void ClearCache(string fixtureId)
    {
    }

    private List<Event> Stream(string fixtureId) =>
        _streams.TryGetValue(fixtureId, out var stream) ? stream : _streams[fixtureId] = new List<Event>();
}
