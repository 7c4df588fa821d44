/*
 * Converts events to and from JSON text, and can deserialize into a requested event subtype.
 */
namespace QuadeTra.LiveStats.DataContracts
{
    using QuadeTra.LiveStats.DataContracts.Events;

    public interface IEventDtoSerializer
    {
        string Serialize(EventDto dto);

        EventDto Deserialize(string json);

        TEventDto Deserialize<TEventDto>(string json)
            where TEventDto : EventDto;
    }
}
