/*
 * Contract for an owner of connected basketball feed clients that raises connect, disconnect and
 * subscribe events and can drop every client at once.
 */
using QuadeTra.LiveStats.TvFeed;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Clients
{
    public interface ITvFeedClientManager : IDisposable
    {
        /// <summary>
        /// The property is get-only, but the List itself is mutable, so callers can still add or
        /// remove entries.
        /// </summary>
        List<ITvFeedClient> Clients { get; }
        event EventHandler<TvFeedClientEventArgs> ClientConnected;
        event EventHandler<TvFeedClientEventArgs> ClientDisconnected;
        event EventHandler<TvFeedClientEventArgs> ClientSubscribed;

        void DisconnectAllClients();
    }
}
