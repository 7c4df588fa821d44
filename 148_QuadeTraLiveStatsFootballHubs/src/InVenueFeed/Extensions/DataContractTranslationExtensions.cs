/*
 * Maps listener and client objects into the plain view models the hub returns. Each method only
 * reads values off its source object and builds a new model, with no side effects.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Football.InVenueFeed.Clients;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;

namespace QuadeTra.LiveStats.Football.Hubs.InVenueFeed.Extensions
{
    /// <summary>
    /// Extension methods for translating in venue feed objects to SignalR view models. 
    /// </summary>
    public static class DataContractTranslationExtensions
    {
        /// <summary>
        /// LastPortNumber is the port stored in configuration and CurrentPortNumber is the one the
        /// listener reports. The two can differ when the default port was changed without
        /// restarting the listener.
        /// </summary>
        public static InVenueFeedListenerViewModel ToViewModel(this IInVenueFeedListener listener, EnvironmentConfiguration configuration, bool isListenerReconnecting = false)
        {
            return new InVenueFeedListenerViewModel
            {
                LastPortNumber = configuration.TvFeedListenerPort,
                CurrentPortNumber = listener.PortNumber,
                IsListening = listener.IsListening,
                StartAttempted = listener.StartAttempted
            };
        }

        /// <summary>
        /// The client must be an InVenueFeedClient or the cast throws. A null subscription list
        /// becomes an empty array, so the required member is never null.
        /// </summary>
        public static InVenueFeedClientViewModel ToViewModel(this IFootballInVenueFeedClient client)
        {
            return new InVenueFeedClientViewModel
            {
                DateTimeConnected = client.DateTimeConnected,
                DateTimeUtcConnected = client.DateTimeUtcConnected,
                RemoteIp = client.RemoteIp,
                RemotePort = client.RemotePort,
                SubscribedMessagesTypes = ((InVenueFeedClient) client).SubscribedMessageTypes?.ToArray() ?? Array.Empty<MessageType>()
            };
        }
    }
}
