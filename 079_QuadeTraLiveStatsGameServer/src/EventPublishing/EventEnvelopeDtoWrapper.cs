/*
 * Converts between contract events and the DTO form carried inside an envelope, using the two-way
 * translator supplied at construction. Wrapping casts each event to the domain type and translates
 * it to a DTO on the envelope. Extracting translates the envelope's DTOs back into events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;
using ContractEvent = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.GameServer.EventPublishing
{
    public partial class EventEnvelopeDtoWrapper : IEventEnvelopeWrapper<EventDto>
    {
        private readonly ITwoWayTranslator<Event, EventDto> eventTranslator;

        public EventEnvelopeDtoWrapper(ITwoWayTranslator<Event, EventDto> eventTranslator)
        {
            Guard.ArgumentNotNull(eventTranslator, nameof(eventTranslator));

            this.eventTranslator = eventTranslator;
        }

        /// <summary>
        /// Translates the stored domain events into the envelope and returns the first event's
        /// correlation id, or Guid.Empty.
        /// </summary>
        public Guid WrapEventsToEnvelope(IEventEnvelope<EventDto> envelope, IEnumerable<ContractEvent> events)
        {
            // Cast requires every item to be a domain Event at runtime; any other item throws
            // InvalidCastException when ToArray enumerates.
            envelope.Events = events.Cast<Event>().Select(eventTranslator.ToTarget).ToArray();
            return envelope.Events.FirstOrDefault()?.Metadata?.CorrelationId ?? Guid.Empty;
        }

        public IReadOnlyCollection<ContractEvent> ExtractEventsFromEnvelope(IEventEnvelope<EventDto> envelope)
        {
            // A null Events array yields an empty collection instead of throwing.
            return (envelope.Events ?? new EventDto[0]).Select(eventTranslator.ToSource).ToArray();
        }
    }
}
