/*
 * Contract for a component that listens on a port for feed clients and raises events when it
 * starts, when it stops, and when a client connects.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Listeners
{
    public interface ITvFeedListener
    {
        event EventHandler<TvFeedListenerStartedEventArgs> Started;
        event EventHandler<TvFeedListenerStoppedEventArgs> Stopped;
        event EventHandler<TvFeedClientEventArgs> ClientConnected;

        bool Listening { get; }
        int PortNumber { get; }
        bool StartAttempted { get; }

        void StartListenerAsync(int portNumber);
        void StopListener();
    }
}
