/*
 * Contract for a feed client that is started and stopped, raising events when its status changes
 * and when it connects to the feed.
 */
using System;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed
{
    public interface IFeedClient
    {
        event EventHandler<FeedClientStatus> StatusChanged;
        event EventHandler ConnectedToFeed;

        FeedClientStatus Status { get; }

        void Start();
        void Stop();
    }
}
