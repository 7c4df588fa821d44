/*
 * Declares conversion of TV Feed messages between text and MessageBase objects.
 */
namespace QuadeTra.LiveStats.TvFeed
{
    public interface IMessageSerializer
    {
        MessageBase Deserialize(string messageText);
        string Serialize(MessageBase message);
    }
}
