/*
 * Source of in-venue feed messages. Start and Stop control it, and events report status changes,
 * connection to the feed and each received message.
 */
using System;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.FeedClients
{
    public interface IFeedClient
    {
        event EventHandler<FeedClientStatus> StatusChanged;
        event EventHandler ConnectedToFeed;
        event EventHandler<MessageBase> MessageReceived;

        FeedClientStatus Status { get; }

        void Start();
        void Stop();
    }
}
