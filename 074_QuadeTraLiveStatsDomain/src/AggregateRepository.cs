/*
 * Rebuilds an aggregate by creating a fresh instance through the subclass factory and replaying
 * the fixture's stored events that carry the aggregate's id. Store hands an aggregate's pending
 * transaction events to the event store and then clears them. Each Get call loads every event of
 * the fixture from the store, with no caching at this level.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Domain;

public abstract class AggregateRepository<TAggregate, TAggregateId> : IAggregateRepository<TAggregate, TAggregateId>
    where TAggregate : AggregateRoot<TAggregateId> where TAggregateId : IEquatable<TAggregateId>
{
    protected IEventStore EventStore { get; }

    protected AggregateRepository(IEventStore eventStore)
    {
        EventStore = eventStore;
    }

    public TAggregate Get(string fixtureId, TAggregateId aggregateId)
    {
        Guard.ArgumentNotNull(fixtureId, nameof(fixtureId));

        var events = GetEvents(fixtureId, aggregateId);
        var aggregate = CreateAggregate(fixtureId, aggregateId);
        aggregate.Replay(events);
        return aggregate;
    }

    public void Store(AggregateRoot<TAggregateId> aggregate)
    {
        Guard.ArgumentNotNull(aggregate, nameof(aggregate));

        var events = aggregate.TransactionEvents;
        // With nothing pending, the event store is not touched at all.
        if (events.Length == 0)
        {
            return;
        }

        EventStore.Store(aggregate.FixtureId, events);
        // Clearing happens only after the store call returns, so if storing throws, the events
        // stay pending on the aggregate.
        aggregate.ClearTransactionEvents();
    }

    public void Reset(string fixtureId, TAggregateId aggregateId)
    {
        Reset();
    }

    public void Reset()
    {
    }

    protected abstract TAggregate CreateAggregate(string fixtureId, TAggregateId aggregateId);

    protected virtual IEnumerable<Event<TAggregateId>> GetEvents(string fixtureId, TAggregateId aggregateId)
    {
        // Every event stored for the fixture must be an Event<TAggregateId>, or Cast throws while
        // the sequence is enumerated. The static Equals also matches a null aggregate id against
        // null.
        return EventStore.Load(fixtureId)
            .Cast<Event<TAggregateId>>()
            .Where(x => Equals(x.AggregateId, aggregateId));
    }
}
