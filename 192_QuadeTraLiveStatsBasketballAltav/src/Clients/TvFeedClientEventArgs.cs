/*
 * Event data carrying the feed client that a connection event reports, fixed at construction.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients
{
    public class TvFeedClientEventArgs : EventArgs
    {
        public ITvFeedClient Client { get; }

        public TvFeedClientEventArgs(ITvFeedClient client)
        {
            Client = client;
        }
    }
}
