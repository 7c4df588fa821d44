/*
 * Builds a feed client for an accepted socket and attaches only the parameters and ping
 * behaviours. Unlike the access-based factory, it adds no auth behaviour. The injected serializer
 * is shared by every client created.
 */
using System;
using System.Net.Sockets;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.Behaviours;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Clients.Behaviours;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Clients
{
    public class DefaultInVenueFeedClientFactory : IInVenueFeedClientFactory
    {
        private readonly IMessageSerializer _messageSerializer;

        /// <summary>
        /// Same fixed intervals as the access-based factory: poll every 2 seconds and ping every 10
        /// seconds.
        /// </summary>
        private readonly TimeSpan _pollInterval = 2.Seconds();
        private readonly TimeSpan _pingInterval = 10.Seconds();

        public DefaultInVenueFeedClientFactory(IMessageSerializer messageSerializer)
        {
            _messageSerializer = messageSerializer;
        }

        public IInVenueFeedClient CreateInVenueFeedClient(Socket socket)
        {
            var result = new AsyncInVenueFeedClient(socket, _messageSerializer);
            new InVenueFeedParametersBehaviour().RegisterBehaviourHandlers(result);
            new InVenueFeedPingBehaviour(_pollInterval, _pingInterval).RegisterBehaviourHandlers(result);
            return result;
        }
    }
}
