/*
 * Narrow view exposing only whether the listener is listening.
 */
using System.Net.Sockets;

namespace QuadeTra.LiveStats.InVenueFeed.Listeners
{
    public interface IInVenueFeedListenerStatus
    {
        bool IsListening { get; }

    }
}
