using QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;

namespace QuadeTra.LiveStats.InstantMessaging.Client.Events;

/// <summary>
/// Provides data for the <see cref="IInstantMessagingClient.HistoryReceived"/> event.
/// </summary>
public sealed class HistoryReceivedEventArgs : EventArgs
{
    /// <summary>
    /// Gets the questions that have been received.
    /// </summary>
    public QuestionMessage[] Questions { get; set; } = [];

    /// <summary>
    /// Gets the answers that have been received.
    /// </summary>
    public AnswerMessage[] Answers { get; set; } = [];

    /// <summary>
    /// Gets the received chat messages.
    /// </summary>
    public ChatMessage[] ChatMessages { get; set; } = [];
}
