/*
 * Contract for one connected feed client: connection details, a Disconnected event, sending one or
 * more messages, and registering handlers per message type.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    public interface IInVenueFeedClient
    {
        DateTime DateTimeConnected { get; }
        DateTime DateTimeUtcConnected { get; }

        bool IsConnected { get; }
        string RemoteIp { get; }
        int RemotePort { get; }

        /// <summary>
        /// Must hold UTC: the ping behaviour subtracts it from DateTime.UtcNow and sends a
        /// PingMessage once the gap reaches its maximum.
        /// </summary>
        DateTime LastMessageSentDateTimeUtc { get; set; }

        event EventHandler Disconnected;

        void Disconnect();

        Task<bool> Send(params MessageBase[] messages);

        void RegisterMessageHandler<TMessage>(InVenueFeedMessageHandler<TMessage> handler)
            where TMessage : MessageBase;
    }
}
