/*
 * Base event arguments that copy the fixture id, the correlation id from the event metadata, and
 * the event time in UTC from a domain event.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators
{
    public class EventArgsBase : EventArgs
    {
        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public DateTime TimeActualUtc { get; }

        public EventArgsBase(Event @event)
        {
            FixtureId = @event.FixtureId;
            CorrelationId = @event.Metadata.CorrelationId;
            TimeActualUtc = @event.UtcEventTime;
        }
    }
}
