using QuadeTra.LiveStats.InstantMessaging.DataContracts;

namespace QuadeTra.LiveStats.InstantMessaging.Client.Events;

/// <summary>
/// Provides data for the <see cref="IInstantMessagingClient.ErrorReceived"/> event.
/// </summary>
public sealed class ErrorEventArgs : EventArgs
{
    /// <summary>
    /// Gets the correlation ID of the message that produced the error.
    /// </summary>
    public required Guid MessageId { get; init; }

    /// <summary>
    /// Gets the code of the error that was thrown by the server.
    /// </summary>
    public required ErrorCode ErrorCode { get; init; }

    /// <summary>
    /// Gets the body of the error that was thrown by the server.
    /// </summary>
    public required string Message { get; init; }
}
