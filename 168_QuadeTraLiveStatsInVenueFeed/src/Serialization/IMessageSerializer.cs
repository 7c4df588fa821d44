/*
 * Converts messages to and from text; Deserialize returns MessageBase, not a concrete type.
 */
using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.InVenueFeed.Serialization
{
    public interface IMessageSerializer
    {
        MessageBase Deserialize(string messageText);
        string Serialize(MessageBase message);
    }
}
