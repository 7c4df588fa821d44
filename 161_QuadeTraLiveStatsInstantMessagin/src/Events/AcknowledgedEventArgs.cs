namespace QuadeTra.LiveStats.InstantMessaging.Client.Events;

/// <summary>
/// MessageId holds the acknowledged message's correlation ID.
/// </summary>
public sealed class AcknowledgedEventArgs : EventArgs
{
    /// <summary>
    /// Gets the correlation ID of the message.
    /// </summary>
    public required Guid MessageId { get; init; }
}
