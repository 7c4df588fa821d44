/*
 * Wraps a given socket in an asynchronous in-venue feed client that uses the shared serializer,
 * then attaches a parameters behaviour and a ping behaviour before returning it.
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
    public class InVenueFeedClientFactory : IInVenueFeedClientFactory
    {
        private readonly IMessageSerializer messageSerializer;

        private readonly TimeSpan clientTimeout = TimespanExtensions.Seconds(5);
        /// <summary>
        /// Passed with pingInterval to the ping behaviour: 2 seconds here against 10 seconds for
        /// pings.
        /// </summary>
        private readonly TimeSpan pollInterval = TimespanExtensions.Seconds(2);
        private readonly TimeSpan pingInterval = TimespanExtensions.Seconds(10);

        public InVenueFeedClientFactory(IMessageSerializer messageSerializer)
        {
            this.messageSerializer = messageSerializer;
        }

        public IInVenueFeedClient CreateInVenueFeedClient(Socket socket)
        {
            var client = new AsyncInVenueFeedClient(socket, messageSerializer);

            // Each client gets new behaviour instances, so clients share only the serializer and
            // these fixed intervals.
            new InVenueFeedParametersBehaviour().RegisterBehaviourHandlers(client);

            new InVenueFeedPingBehaviour(pollInterval, pingInterval).RegisterBehaviourHandlers(client);

            return client;
        }
    }
}
