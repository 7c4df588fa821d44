/*
 * Relays events from the instant messaging client to the connected hub clients. The constructor
 * subscribes to four client events; each handler translates the event payload into a view model
 * and pushes it through CallOnClients to the matching client callback. Dispose detaches the same
 * four handlers, so the client stops holding references to this broadcaster.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging.Messages;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.InstantMessaging.Client;
using QuadeTra.LiveStats.InstantMessaging.Client.Events;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging
{
    public class InstantMessagingHubBroadcaster : HubBroadcaster<InstantMessagingHub, IInstantMessagingHubClient>, IDisposable
    {
        private readonly IInstantMessagingClient _imClient;

        public InstantMessagingHubBroadcaster(IHubContext<InstantMessagingHub, IInstantMessagingHubClient> context,
            IInstantMessagingClient imClient)
            : base(context)
        {
            _imClient = imClient;
            // Every subscription here has a matching removal in Dispose; keep the two lists in
            // step when adding or removing an event.
            imClient.Authenticated += OnAuthenticated;
            imClient.AnswerReceived += OnAnswerReceived;
            imClient.HistoryReceived += OnHistoryReceived;
            imClient.QuestionReceived += OnQuestionReceived;
        }

        private void OnQuestionReceived(object sender, QuestionReceivedEventArgs e)
        {
            var message = Translator.Translate(e.QuestionMessage);
            CallOnClients(c => c.OnQuestionReceived(message));
        }

        private void OnHistoryReceived(object sender, HistoryReceivedEventArgs e)
        {
            var message = Translator.Translate(e.Answers, e.Questions);
            CallOnClients(c => c.OnHistoryReceived(message));
        }

        private void OnAuthenticated(object sender, AuthenticatedEventArgs e)
        {
            // The event args are not read; a new view model is sent with its properties at default
            // values.
            var message = new AuthenticatedMessageViewModel();
            CallOnClients(c => c.OnAuthReceived(message));
        }

        private void OnAnswerReceived(object sender, AnswerReceivedEventArgs e)
        {
            var message = Translator.Translate(e.Answer);
            CallOnClients(c => c.OnAnswerReceived(message));
        }

        public void Dispose()
        {
            _imClient.Authenticated -= OnAuthenticated;
            _imClient.AnswerReceived -= OnAnswerReceived;
            _imClient.HistoryReceived -= OnHistoryReceived;
            _imClient.QuestionReceived -= OnQuestionReceived;
        }
    }
}
