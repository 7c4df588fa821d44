/*
 * Contract for converting event DTOs to strings and back, with an overload returning a specific
 * subtype.
 */
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.DataContracts
{
    public interface IEventSerializer
    {
        string Serialize(EventDto dto);
        EventDto Deserialize(string json);
        TEventDto Deserialize<TEventDto>(string json) where TEventDto : EventDto;
    }
}
