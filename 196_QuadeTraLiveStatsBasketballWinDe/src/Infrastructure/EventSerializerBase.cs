/*
 * Converts event DTOs to and from JSON with Newtonsoft.Json, using one settings object supplied by
 * the derived class for every call. Both Serialize overloads pass EventDto as the declared type.
 * So when those settings use automatic type-name handling, a derived event's concrete type is
 * recorded, and Deserialize can rebuild it from the base type.
 */
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    /// <summary>
    /// Responsible for Serializing and Deserializing EventDto's.
    /// </summary>
    public abstract class EventSerializerBase : IEventDtoSerializer
    {
        private readonly JsonSerializerSettings serializerSettings;

        protected EventSerializerBase(JsonSerializerSettings serializerSettings)
        {
            this.serializerSettings = serializerSettings;
        }

        public EventDto Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<EventDto>(json, serializerSettings);
        }

        public TEventDto Deserialize<TEventDto>(string json)
            where TEventDto : EventDto
        {
            return JsonConvert.DeserializeObject<TEventDto>(json, serializerSettings);
        }

        public string Serialize<TEventDto>(TEventDto dto)
            where TEventDto : EventDto
        {
            // The generic parameter only constrains the argument, so the output is the same as
            // from the non-generic overload.
            return JsonConvert.SerializeObject(dto, typeof(EventDto), serializerSettings);
        }

        public string Serialize(EventDto dto)
        {
            return JsonConvert.SerializeObject(dto, typeof(EventDto), serializerSettings);
        }
    }
}
