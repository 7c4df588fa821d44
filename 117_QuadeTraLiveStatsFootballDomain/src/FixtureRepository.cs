using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain;

/// <summary>
/// Rebuilds a fixture aggregate by replaying the events stored under the fixture id.
/// </summary>
public sealed class FixtureRepository : AggregateRepository<Fixture, string>, IAggregateRepository<Fixture, string>
{
    public FixtureRepository(IEventStore eventStore)
        : base(eventStore)
    {
    }

    protected override Fixture CreateAggregate(string fixtureId, string aggregateId)
    {
        return new Fixture(fixtureId);
    }

    /// <summary>
    /// Football events carry their aggregate id themselves rather than as Event&lt;string&gt;, so
    /// the fixture replays every event stored under its id as it was stored.
    /// </summary>
    Fixture IAggregateRepository<Fixture, string>.Get(string fixtureId, string aggregateId)
    {
        var fixture = CreateAggregate(fixtureId, aggregateId);
        fixture.Replay(EventStore.Load(fixtureId));
        return fixture;
    }

    protected override IEnumerable<Event<string>> GetEvents(string fixtureId, string aggregateId)
    {
        // Events are loaded by fixture id only, so the aggregate id plays no part in which events
        // are replayed.
        return EventStore.Load(fixtureId).Cast<Event<string>>();
    }
}
