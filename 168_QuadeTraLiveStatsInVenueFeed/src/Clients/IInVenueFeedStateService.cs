/*
 * Exposes one event, raised when the in-venue feed stops.
 */
using System;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    public interface IInVenueFeedStateService
    {
        event EventHandler<InVenueFeedStateEventArgs> InVenueFeedStopped;
    }
}
