using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.RemoteData.Ably.Models;

/// <summary>
/// Numbering matches the client connection states, so values must not be renumbered.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum ConnectionState
{
    Initialized = 0,
    Connecting = 1,
    Connected = 2,
    Disconnected = 3,
    Suspended = 4,
    Closing = 5,
    Closed = 6,
    Failed = 7,
}
