namespace QuadeTra.LiveStats.InstantMessaging.Client.Events;

/// <summary>
/// Provides data for the <see cref="IInstantMessagingClient.Authenticated"/> event.
/// </summary>
public sealed class AuthenticatedEventArgs : EventArgs
{
    /// <summary>
    /// Gets a value indicating whether authentication was successful.
    /// </summary>
    public required bool Successful { get; init; }
}
