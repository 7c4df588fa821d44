/*
 * Builds the TV feed screen's view models from the live listener and its connected clients. The
 * listener model puts the port saved in the environment configuration next to the port actually in
 * use, with the listening and start-attempted flags and a reconnecting flag the caller supplies;
 * the collection overload maps each client through the single-client one.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Listeners;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions
{
    /// <summary>The TV feed listener and its clients as the TV feed screen shows them.</summary>
    internal static class TvFeedViewModelExtensions
    {
        public static TvFeedListenerViewModel ToViewModel(this ITvFeedListener listener, EnvironmentConfiguration configuration, bool reconnecting)
        {
            return new TvFeedListenerViewModel
            {
                LastPortNumber = configuration.TvFeedListenerPort,
                Listening = listener.Listening,
                Reconnecting = reconnecting,
                CurrentPortNumber = listener.PortNumber,
                StartAttempted = listener.StartAttempted
            };
        }

        public static TvFeedClientViewModel ToViewModel(this ITvFeedClient client)
        {
            return new TvFeedClientViewModel
            {
                RemoteIp = client.RemoteIp,
                RemotePort = client.RemotePort,
                SubscribedMessagesTypes = client.SubscribedMessageTypes?.Select(t => t.ToString()).ToArray() ?? new string[0],
                DateTimeConnected = client.DateTimeConnected,
                DateTimeUtcConnected = client.DateTimeUtcConnected
            };
        }

        public static TvFeedClientViewModel[] ToViewModel(this IEnumerable<ITvFeedClient> clients)
        {
            return clients.Select(ToViewModel).ToArray();
        }
    }
}
