/*
 * Listens on a port for feed connections and reports start, stop with a reason, and each connected
 * client through events.
 */
using System;
using System.Net.Sockets;

using QuadeTra.LiveStats.InVenueFeed.Clients;

namespace QuadeTra.LiveStats.InVenueFeed.Listeners
{
    public interface IInVenueFeedListener : IInVenueFeedListenerStatus
    {
        int PortNumber { get; }
        bool StartAttempted { get; }

        event EventHandler Started;
        event EventHandler<InVenueFeedListenerStoppedEventArgs> Stopped;

        event EventHandler<InVenueFeedClientEventArgs> ClientConnected;

        /// <summary>
        /// Returns void, so callers cannot await it and learn the outcome from the events or status
        /// properties.
        /// </summary>
        void StartListenerAsync(int portNumber);
        void StopListener();
    }
}
