using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.Commands
{
    /// <summary>
    /// An action model that can carry the video review that looked at it.
    /// </summary>
    public interface IReviewable
    {
        Var Var { get; }
    }
}
