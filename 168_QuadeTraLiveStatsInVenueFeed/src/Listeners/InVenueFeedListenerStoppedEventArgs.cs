using System;

namespace QuadeTra.LiveStats.InVenueFeed.Listeners
{
    /// <summary>
    /// Carries the reason an in-venue feed listener stopped.
    /// </summary>
    public class InVenueFeedListenerStoppedEventArgs : EventArgs
    {
        public InVenueFeedListenerStoppedEventArgs(InVenueFeedListenerStopReason reason)
        {
            Reason = reason;
        }

        public InVenueFeedListenerStopReason Reason { get; }
    }
}
