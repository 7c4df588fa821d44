/*
 * Defines how a batch of contract events goes into an envelope of TEvent items and back out.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.GameServer.EventPublishing
{
    public interface IEventEnvelopeWrapper<TEvent>
    {
        Guid WrapEventsToEnvelope(IEventEnvelope<TEvent> envelope, IEnumerable<Event> events);
        IReadOnlyCollection<Event> ExtractEventsFromEnvelope(IEventEnvelope<TEvent> envelope);
    }
}
