/*
 * Tracks connected feed clients, raises connect and disconnect events, and can disconnect every
 * client; disposable.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    public interface IInVenueFeedClientManager : IDisposable
    {
        IReadOnlyCollection<IInVenueFeedClient> Clients { get; }

        event EventHandler<InVenueFeedClientEventArgs> ClientConnected;
        event EventHandler<InVenueFeedClientEventArgs> ClientDisconnected;

        void DisconnectAllClients();
    }
}
