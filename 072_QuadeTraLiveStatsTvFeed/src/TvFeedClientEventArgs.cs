using System;

namespace QuadeTra.LiveStats.TvFeed
{
    /// <summary>
    ///     Event arguments for a <see cref="ITvFeedClient" />. Specifically for the client connected
    ///     event on <see cref="ITvFeedListener" />.
    /// </summary>
    public class TvFeedClientEventArgs : EventArgs
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TvFeedClientEventArgs" /> class.
        /// </summary>
        /// <param name="client">The client the event reports the connection of.</param>
        public TvFeedClientEventArgs(ITvFeedClient client)
        {
            // The client is stored as given, with no null check, so handlers of the client
            // connected event should not assume it is non-null.
            Client = client;
        }

        /// <summary>
        ///     Gets the <see cref="ITvFeedClient" />.
        /// </summary>
        public ITvFeedClient Client { get; }
    }
}
