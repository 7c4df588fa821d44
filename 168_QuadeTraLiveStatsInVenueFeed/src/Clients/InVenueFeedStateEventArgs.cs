using System;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    /// <summary>
    /// Event arguments for InVenueFeedStateEvents
    /// </summary>
    public sealed class InVenueFeedStateEventArgs : EventArgs
    {
    }
}
