/*
 * Contract for converting feed messages to and from their text form.
 */
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Serialization
{
    public interface IMessageSerializer
    {
        MessageBase Deserialize(string messageText);
        string Serialize(MessageBase message);
    }
}
