/*
 * Exposes the current list of feed clients, raises events as clients connect, disconnect or
 * subscribe, and can disconnect them all; disposal belongs to the contract.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients {
    public interface ITvFeedClientManager : IDisposable
    {
        List<ITvFeedClient> Clients { get; }

        event EventHandler<TvFeedClientEventArgs> ClientConnected;
        event EventHandler<TvFeedClientEventArgs> ClientDisconnected;
        event EventHandler<TvFeedClientEventArgs> ClientSubscribed;

        void DisconnectAllClients();
    }
}
