using System;

namespace QuadeTra.LiveStats.TvFeed
{
    /// <summary>
    ///     Contains the reason a TV Feed listener stopped.
    /// </summary>
    public class TvFeedListenerStoppedEventArgs : EventArgs
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TvFeedListenerStoppedEventArgs"/> class.
        /// </summary>
        /// <param name="reason">Reason the listener stopped.</param>
        public TvFeedListenerStoppedEventArgs(TvFeedListenerStopReason reason)
        {
            // Stored as given; an unset reason arrives as Unspecified, the enum's zero value, so
            // handlers should treat it as no stated cause.
            Reason = reason;
        }

        /// <summary>
        ///     Reason the listener stopped.
        /// </summary>
        public TvFeedListenerStopReason Reason { get; }
    }
}
