/*
 * Declares four client callbacks that each return a Task, one for each message view model: answer,
 * question, history and authentication.
 */
using QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging.Messages;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging;

public interface IInstantMessagingHubClient
{
    Task OnAnswerReceived(AnswersMessageViewModel message);

    Task OnQuestionReceived(QuestionMessageViewModel message);

    Task OnHistoryReceived(HistoryMessageViewModel message);

    Task OnAuthReceived(AuthenticatedMessageViewModel message);
}
