using System;

namespace QuadeTra.LiveStats.TvFeed
{
    /// <summary>
    ///     TV Feed listener.
    /// </summary>
    public interface ITvFeedListener : ITvFeedListenerStatus
    {
        /// <summary>
        ///     Gets the port number we listen on.
        /// </summary>
        int PortNumber { get; }

        /// <summary>
        ///      Gets a value indicating whether we have attempted to start. If false, service calling <see cref="StopListener"/> need not hang about for us to stop.
        /// </summary>
        bool StartAttempted { get; }

        /// <summary>
        ///     Occurs when the listener is started.
        /// </summary>
        event EventHandler Started;


        /// <summary>
        ///     Occurs when the listener is stopped.
        /// </summary>
        event EventHandler<TvFeedListenerStoppedEventArgs> Stopped;
        /// <summary>
        /// Raised once for each accepted TCP connection, carrying the new client.
        /// </summary>
        event EventHandler<TvFeedClientEventArgs> ClientConnected;
        /// <summary>
        /// Starts listening on the given port; despite the name it returns void, so callers watch
        /// Started or Stopped rather than awaiting it.
        /// </summary>
        void StartListenerAsync(int portNumber);
        /// <summary>
        /// Stops listening; Stopped then reports the reason.
        /// </summary>
        void StopListener();
    }
}
