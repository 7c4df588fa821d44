/*
 * Handler given the source client and the message; contravariant in message type.
 */
using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    public delegate void InVenueFeedMessageHandler<in TMessage>(IInVenueFeedClient client, TMessage message)
        where TMessage : MessageBase;
}
