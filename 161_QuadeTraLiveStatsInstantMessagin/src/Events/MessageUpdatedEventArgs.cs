/*
 * Event data holding a single required MessageWithIdBase, set only at initialization.
 */
using QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage;

namespace QuadeTra.LiveStats.InstantMessaging.Client.Events;

public sealed class MessageUpdatedEventArgs : EventArgs
{
    public required MessageWithIdBase Message { get; init; }
}
