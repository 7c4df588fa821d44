/*
 * Event data for a listener start, holding the listener that raised the event, fixed at
 * construction.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Listeners
{
    public class TvFeedListenerStartedEventArgs : EventArgs
    {
        public ITvFeedListener Listener { get; }

        public TvFeedListenerStartedEventArgs(ITvFeedListener listener)
        {
            Listener = listener;
        }
    }
}
