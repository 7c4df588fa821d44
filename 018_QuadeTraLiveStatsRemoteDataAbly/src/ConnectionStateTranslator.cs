/*
 * Converts Ably's realtime connection state into the model's ConnectionState member of the same
 * name. AblyConnectionObserver uses it for both the current and the previous state of each change.
 */
using QuadeTra.LiveStats.RemoteData.Ably.Models;

namespace QuadeTra.LiveStats.RemoteData.Ably;

public static class ConnectionStateTranslator
{
    public static ConnectionState Translate(IO.Ably.Realtime.ConnectionState state)
    {
        // Each of the eight Ably states maps one-to-one. Any other value throws
        // NotSupportedException instead of mapping to a default, and the exception propagates to
        // the caller.
        return state switch
        {
            IO.Ably.Realtime.ConnectionState.Initialized => global::QuadeTra.LiveStats.RemoteData.Ably.Models.ConnectionState.Initialized,
            IO.Ably.Realtime.ConnectionState.Connecting => global::QuadeTra.LiveStats.RemoteData.Ably.Models.ConnectionState.Connecting,
            IO.Ably.Realtime.ConnectionState.Connected => global::QuadeTra.LiveStats.RemoteData.Ably.Models.ConnectionState.Connected,
            IO.Ably.Realtime.ConnectionState.Closing => global::QuadeTra.LiveStats.RemoteData.Ably.Models.ConnectionState.Closing,
            IO.Ably.Realtime.ConnectionState.Closed => global::QuadeTra.LiveStats.RemoteData.Ably.Models.ConnectionState.Closed,
            IO.Ably.Realtime.ConnectionState.Disconnected => global::QuadeTra.LiveStats.RemoteData.Ably.Models.ConnectionState.Disconnected,
            IO.Ably.Realtime.ConnectionState.Suspended => global::QuadeTra.LiveStats.RemoteData.Ably.Models.ConnectionState.Suspended,
            IO.Ably.Realtime.ConnectionState.Failed => global::QuadeTra.LiveStats.RemoteData.Ably.Models.ConnectionState.Failed,
            _ => throw new NotSupportedException()
        };
    }
}
