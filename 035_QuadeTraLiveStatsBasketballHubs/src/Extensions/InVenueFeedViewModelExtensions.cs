/*
 * Turns in-venue feed clients and the feed listener into the TV feed view models sent to the UI,
 * copying connection details and listening state.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.TvFeed;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.InVenueFeed.Listeners;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    internal static class InVenueFeedViewModelExtensions
    {
        public static TvFeedClientViewModel ToViewModel(this IBasketballInVenueFeedClient client)
        {
            // Subscribed message types become their ToString names. Both the local and the UTC
            // connection times are carried over.
            return new TvFeedClientViewModel()
            {
                RemoteIp = client.RemoteIp,
                RemotePort = client.RemotePort,
                SubscribedMessagesTypes = client.SubscribedMessageTypes.Select(t => t.ToString()).ToArray(),
                DateTimeConnected = client.DateTimeConnected,
                DateTimeUtcConnected = client.DateTimeUtcConnected
            };
        }

        public static TvFeedClientViewModel[] ToViewModel(this IEnumerable<IBasketballInVenueFeedClient> clients)
        {
            // Projected eagerly into an array, so the clients are enumerated once, at the time of
            // the call.
            return clients.Select(c => c.ToViewModel()).ToArray();
        }

        public static TvFeedListenerViewModel ToViewModel(this IInVenueFeedListener listener, EnvironmentConfiguration configuration, bool listenerReconnecting = false)
        {
            // LastPortNumber comes from the configured port and CurrentPortNumber from the live
            // listener, so the two can differ. Reconnecting is whatever the caller passes and is
            // false by default.
            return new TvFeedListenerViewModel()
            {
                Reconnecting = listenerReconnecting,
                LastPortNumber = configuration.TvFeedListenerPort,
                CurrentPortNumber = listener.PortNumber,
                Listening = listener.IsListening,
                StartAttempted = listener.StartAttempted
            };
        }
    }
}
