using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee
{
    /// <summary>
    /// An action a video review can be linked to; Var is the review, or null when there is none.
    /// </summary>
    public interface IReviewable
    {
        Var Var { get; set; }
    }
}
