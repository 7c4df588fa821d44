/*
 * Options read by ConnectionStateAggregatorBase: lead times and on/off switches per feed, for each
 * direction. All four maps default to empty, so an unlisted feed gets a zero lead and counts as
 * disabled.
 */
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Services.Settings;

public sealed record ConnectionSettings
{
    public IReadOnlyDictionary<FeedType, TimeSpan> PublishTimesBeforeGameStart { get; init; }
        = new Dictionary<FeedType, TimeSpan>();

    public IReadOnlyDictionary<FeedType, TimeSpan> SubscribeTimesBeforeGameStart { get; init; }
        = new Dictionary<FeedType, TimeSpan>();
    
    public IReadOnlyDictionary<FeedType, bool> ArePublishServicesEnabled { get; init; } = new Dictionary<FeedType, bool>();

    public IReadOnlyDictionary<FeedType, bool> AreSubscriberServicesEnabled { get; init; } = new Dictionary<FeedType, bool>();
}
