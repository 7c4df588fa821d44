using QuadeTra.LiveStats.InstantMessaging.Client.Events;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

namespace QuadeTra.LiveStats.InstantMessaging.Client;

/// <summary>
/// Represents the interface for the Instant Messaging Client.
/// </summary>
public interface IInstantMessagingClient : IDisposable
{
    /// <summary>
    /// Occurs when a message acknowledgement is received.
    /// </summary>
    event EventHandler<AcknowledgedEventArgs> AcknowledgementReceived;

    /// <summary>
    /// Occurs when an answer is received.
    /// </summary>
    event EventHandler<AnswerReceivedEventArgs> AnswerReceived;

    /// <summary>
    /// Occurs when authentication result is received from the server.
    /// </summary>
    event EventHandler<AuthenticatedEventArgs> Authenticated;

    /// <summary>
    /// Occurs when server replies with an error.
    /// </summary>
    event EventHandler<ErrorEventArgs> ErrorReceived;

    /// <summary>
    /// Occurs when message history is received.
    /// </summary>
    event EventHandler<HistoryReceivedEventArgs> HistoryReceived;

    /// <summary>
    /// Occurs when a question is received.
    /// </summary>
    event EventHandler<QuestionReceivedEventArgs> QuestionReceived;

    /// <summary>
    /// Occurs when a message has been updated.
    /// </summary>
    event EventHandler<MessageUpdatedEventArgs> MessageUpdated;

    /// <summary>
    /// Gets the messages that have been sent by the client and are awaiting for the server response.
    /// </summary>
    IReadOnlyDictionary<Guid, Message> SentMessages { get; }

    /// <summary>
    /// Connects to the Instant Messaging Broker.
    /// </summary>
    /// <param name="username">The username to authenticate with.</param>
    /// <param name="requestHistory">A value indicating whether to request message history after authentication.</param>
    Task ConnectAsync(string username, bool requestHistory);

    /// <summary>
    /// Disconnects from the Instant Messaging Broker.
    /// </summary>
    Task DisconnectAsync();

    /// <summary>
    /// Subscribes the Instant Messaging Client to the fixture.
    /// </summary>
    /// <param name="fixtureId">The id of the fixture to subscribe to.</param>
    Task JoinFixtureAsync(int fixtureId);

    /// <summary>
    /// Unsubscribes the Instant Messaging Client from the fixture.
    /// </summary>
    /// <param name="fixtureId">The id of the fixture to unsubscribe from.</param>
    Task LeaveFixtureAsync(int fixtureId);

    /// <summary>
    /// Sends a question to the specified fixture.
    /// </summary>
    /// <param name="fixtureId">The fixture id where question needs to be sent to.</param>
    /// <param name="question">The question message.</param>
    Task SendQuestionAsync(int fixtureId, PredefinedQuestion question);

    /// <summary>
    /// Sends an answer to the specific message.
    /// </summary>
    /// <param name="fixtureId">The fixture id where the answer needs to be sent to.</param>
    /// <param name="answer">The answer message.</param>
    /// <param name="questionId">The id of the question to give a reply to.</param>
    Task SendAnswerAsync(int fixtureId, PredefinedAnswer answer, Guid questionId);

    /// <summary>
    /// Sends a visual indication message to coach space that the message has been seen by a human.
    /// </summary>
    /// <param name="fixtureId">The fixture id where the indication needs to be sent to.</param>
    /// <param name="questionId">The id of the question that has been seen by the coach.</param>
    Task SendMessageSeenAsync(int fixtureId, Guid questionId);
}
