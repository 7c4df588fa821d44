/*
 * Builds a feed client for an accepted socket and attaches three behaviours to it: parameters,
 * ping and auth. The serializer and auth data provider given to the constructor are shared by
 * every client this factory creates. Each call creates new behaviour objects, and the ping
 * behaviour gets the factory's fixed poll and ping intervals.
 */
using System;
using System.Net.Sockets;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.AccessControl;
using QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.Behaviours;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Clients.Behaviours;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Clients
{
    public class AccessBasedInVenueFeedClientFactory : IInVenueFeedClientFactory
    {
        private readonly IMessageSerializer _messageSerializer;
        private readonly IAuthDataProvider _authDataProvider;
        /// <summary>
        /// Fixed at 2 seconds for polling and 10 seconds for pinging. These are handed unchanged to
        /// every ping behaviour this factory creates.
        /// </summary>
        private readonly TimeSpan _pollInterval = 2.Seconds();
        private readonly TimeSpan _pingInterval = 10.Seconds();

        public AccessBasedInVenueFeedClientFactory(IMessageSerializer messageSerializer, IAuthDataProvider authDataProvider)
        {
            _messageSerializer = messageSerializer;
            _authDataProvider = authDataProvider;
        }

        public IInVenueFeedClient CreateInVenueFeedClient(Socket socket)
        {
            var result = new AsyncInVenueFeedClient(socket, _messageSerializer);
            // Behaviours register their handlers on the client in this order. Auth is added last,
            // after parameters and ping.
            new InVenueFeedParametersBehaviour().RegisterBehaviourHandlers(result);
            new InVenueFeedPingBehaviour(_pollInterval, _pingInterval).RegisterBehaviourHandlers(result);
            new AuthBehaviour(_authDataProvider).RegisterBehaviourHandlers(result);
            return result;
        }
    }
}
