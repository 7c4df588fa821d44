using QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;

namespace QuadeTra.LiveStats.InstantMessaging.Client.Events;

/// <summary>
/// Provides data for the <see cref="IInstantMessagingClient.AnswerReceived"/> event.
/// </summary>
public sealed class AnswerReceivedEventArgs : EventArgs
{
    /// <summary>
    /// Gets the answer that has been received.
    /// </summary>
    public required AnswerMessage Answer { get; init; }
}
