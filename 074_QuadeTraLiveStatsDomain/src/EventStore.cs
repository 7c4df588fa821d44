/*
 * Converts domain events to strings and back, either as the base Event or as a chosen subtype.
 */
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Domain
{
    public interface IEventSerializer
    {
        string Serialize(Event dto);
        Event Deserialize(string json);
        TEvent Deserialize<TEvent>(string json) where TEvent : Event;
    }
}
