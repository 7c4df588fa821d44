using QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;

namespace QuadeTra.LiveStats.InstantMessaging.Client.Events;

/// <summary>
/// Provides data for the <see cref="IInstantMessagingClient.QuestionReceived"/> event.
/// </summary>
public sealed class QuestionReceivedEventArgs : EventArgs
{
    /// <summary>
    /// Gets the question that have been received.
    /// </summary>
    public required QuestionMessage QuestionMessage { get; init; }
}
