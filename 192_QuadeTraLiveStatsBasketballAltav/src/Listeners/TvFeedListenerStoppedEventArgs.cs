/*
 * Event data for a listener stop, pairing the listener with the reason it stopped; both are
 * read-only after construction.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Listeners
{
    public class TvFeedListenerStoppedEventArgs : EventArgs
    {
        public TvFeedListenerStopReason Reason { get; }
        public ITvFeedListener Listener { get; }

        public TvFeedListenerStoppedEventArgs(ITvFeedListener listener, TvFeedListenerStopReason reason)
        {
            Listener = listener;
            Reason = reason;
        }
    }
}
