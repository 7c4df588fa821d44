using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.GameServer.EventPublishing
{
    public partial class EventEnvelopeDtoWrapper : IEventEnvelopeWrapper<EventDto>
    {
        /// <summary>
        /// Converts domain events to their transfer form for publishing.
        /// </summary>
        private readonly ITwoWayTranslator<Event, EventDto> eventTranslator;

        public EventEnvelopeDtoWrapper(ITwoWayTranslator<Event, EventDto> eventTranslator)
        {
            // Rejects a null translator at construction rather than at first use.
            Guard.ArgumentNotNull(eventTranslator, nameof(eventTranslator));

            this.eventTranslator = eventTranslator;
        }
    }
}
