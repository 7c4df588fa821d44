/*
 * Ties one sport type to its feed client and publishing service, the parts that receive and
 * publish that sport's data.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility
{
    public interface ISportAggregator
    {
        SportType SportType { get; }

        IFeedClient FeedClient { get; }

        IPublishingService PublishingService { get; }
    }
}
