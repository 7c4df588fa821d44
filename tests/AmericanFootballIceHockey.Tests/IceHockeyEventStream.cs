using System;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.IceHockey.Domain.Events;

namespace AmericanFootballIceHockey.Tests;

/// <summary>
/// Hands an ice hockey event of one fixture to the aggregators as the event store does: with its
/// aggregate, a correlation id and the fixture's next sequence number.
/// </summary>
internal static class IceHockeyEventStream
{
    public static void Publish(this InMemoryEventStreamSubscriber stream, string fixtureId, IceHockeyEvent @event, Guid? aggregateId, ref int sequenceNo)
    {
        @event.FixtureId = fixtureId;
        @event.AggregateId = aggregateId ?? Guid.NewGuid();
        @event.Metadata = new EventMetadata { CorrelationId = Guid.NewGuid() };
        @event.SequenceNo = ++sequenceNo;
        stream.PublishEvent(@event);
    }
}
