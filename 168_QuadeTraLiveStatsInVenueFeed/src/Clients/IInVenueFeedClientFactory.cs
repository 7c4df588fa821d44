/*
 * Wraps a socket in a new in-venue feed client.
 */
using System.Net.Sockets;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    public interface IInVenueFeedClientFactory
    {
        IInVenueFeedClient CreateInVenueFeedClient(Socket socket);
    }
}
