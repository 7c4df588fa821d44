using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    /// <summary>
    /// A container whose action can be put under video review.
    /// </summary>
    internal interface IReviewableContainer
    {
        IReviewable ActionUnderReview { get; }
    }
}
