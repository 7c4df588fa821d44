using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain;

/// <summary>
/// Rebuilds a fixture aggregate by replaying the events stored under the fixture id.
/// </summary>
public sealed class FixtureRepository : AggregateRepository<Fixture, string>
{
    public FixtureRepository(IEventStore eventStore)
        : base(eventStore)
    {
    }

    protected override Fixture CreateAggregate(string fixtureId, string aggregateId)
    {
        return new Fixture(fixtureId);
    }

    protected override IEnumerable<Event<string>> GetEvents(string fixtureId, string aggregateId)
    {
        // Events are loaded by fixture id only, so the aggregate id plays no part in which events
        // are replayed.
        return EventStore.Load(fixtureId).Cast<Event<string>>();
    }
}
