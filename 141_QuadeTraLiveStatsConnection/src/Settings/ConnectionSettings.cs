/*
 * Per-feed lead times before game start for publisher and subscriber connections, plus per-feed
 * switches for those services. Every map defaults to empty, so a feed that is not listed gets zero
 * lead time and counts as disabled.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Settings;

public sealed record ConnectionSettings
{
    public IReadOnlyDictionary<FeedType, TimeSpan> PublishTimesBeforeGameStart { get; init; } = new Dictionary<FeedType, TimeSpan>();
    
    public IReadOnlyDictionary<FeedType, TimeSpan> SubscribeTimesBeforeGameStart { get; init; } = new Dictionary<FeedType, TimeSpan>();

    public IReadOnlyDictionary<FeedType, bool> ArePublishServicesEnabled { get; init; } = new Dictionary<FeedType, bool>();

    public IReadOnlyDictionary<FeedType, bool> AreSubscriberServicesEnabled { get; init; } = new Dictionary<FeedType, bool>();
}
