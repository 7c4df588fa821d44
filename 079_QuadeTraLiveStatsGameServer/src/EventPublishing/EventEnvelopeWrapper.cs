/*
 * Passes contract events through to an envelope unchanged and returns the first event's
 * correlation id, or Guid.Empty if there are none. Extraction returns the envelope's own array, or
 * an empty one if it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.GameServer.EventPublishing
{
    public class EventEnvelopeWrapper : IEventEnvelopeWrapper<Event>
    {
        public Guid WrapEventsToEnvelope(IEventEnvelope<Event> envelope, IEnumerable<Event> events)
        {
            envelope.Events = events.ToArray();
            return envelope.Events.FirstOrDefault()?.Metadata?.CorrelationId ?? Guid.Empty;
        }

        public IReadOnlyCollection<Event> ExtractEventsFromEnvelope(IEventEnvelope<Event> envelope)
        {
            return envelope.Events ?? new Event[0];
        }
    }
}
