/*
 * Why a listener stopped; Unspecified is zero, the enum's default value.
 */
using System.Net.Sockets;

namespace QuadeTra.LiveStats.InVenueFeed.Listeners
{
    public enum InVenueFeedListenerStopReason
    {
        Unspecified = 0,
        User,
        SocketError,
        Disposing,
        Error,
    }
}
