/*
 * Exposes hub methods that forward a caller's instant messaging requests to the injected messaging
 * client: connecting and joining a fixture, disconnecting, answering a predefined question and
 * marking a message as seen. Each method awaits one or two client calls, logs any exception and
 * rethrows it as a hub failure carrying a resource message, so callers get that message instead of
 * the raw exception.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.InstantMessaging.Client;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging
{
    public class InstantMessagingHub : Hub<IInstantMessagingHubClient>
    {
        private readonly IInstantMessagingClient _client;
        private readonly ILogger<InstantMessagingHub> _logger;

        public InstantMessagingHub(IInstantMessagingClient client, ILogger<InstantMessagingHub> logger)
        {
            _client = client;
            _logger = logger;
        }

        /// <summary>
        /// ConnectAsync is awaited before JoinFixtureAsync, so a fixture is joined only after the
        /// connection succeeded; a failure in either step is logged with the fixture id and
        /// surfaces as the same connect failure.
        /// </summary>
        public async Task Connect(RequestMetadata requestMetadata, int fixtureId)
        {
            await Task.Run(async () =>
            {
                try
                {
                    await _client.ConnectAsync("Statistician", true);
                    await _client.JoinFixtureAsync(fixtureId);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "[{fixtureId}] Failed to connect to imt.", fixtureId);
                    throw HubHelper.Failure(Resources.FailedToConnectImt);
                }
            });
        }

        public async Task Disconnect(RequestMetadata requestMetadata)
        {
            try
            {
                await _client.DisconnectAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to disconnect from imt.");
                // The caught exception is also handed to the failure helper, unlike in Connect.
                throw HubHelper.Failure(Resources.FailedToDisconnectImt, ex);
            }
        }

        /// <summary>
        /// The answer is tied to its question by questionId, which is also the only id written to
        /// the error log on failure.
        /// </summary>
        public async Task SendAnswer(RequestMetadata requestMetadata, int fixtureId, PredefinedAnswer answer,
            Guid questionId)
        {
            try
            {
                await _client.SendAnswerAsync(fixtureId, answer, questionId);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to send answer (questionId: {questionId}).", questionId);
                throw HubHelper.Failure(Resources.FailedToSendMessageImt, ex);
            }
        }

        public async Task SetMessageAsSeen(RequestMetadata requestMetadata, int fixtureId, Guid messageId)
        {
            try
            {
                await _client.SendMessageSeenAsync(fixtureId, messageId);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to set message as seen (messageId: {messageId}).", messageId);
                throw HubHelper.Failure(Resources.FailedToSetMessageAsSeen, ex);
            }
        }
    }
}
