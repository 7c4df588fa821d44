/*
 * Groups a sport type with the feed client and publishing service an aggregator exposes, and
 * defines the supported sport types.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared
{
    public interface ISportAggregator
    {
        SportType SportType { get; }
        IFeedClient FeedClient { get; }
        IPublishingService PublishingService { get; }
    }

    /// <summary>
    /// Adding a member here needs a matching case in GetDisplayName, or that call throws.
    /// </summary>
    public enum SportType
    {
        Basketball,
        Soccer,
        Football,
        Volleyball,
        IceHockey,
    }
}
