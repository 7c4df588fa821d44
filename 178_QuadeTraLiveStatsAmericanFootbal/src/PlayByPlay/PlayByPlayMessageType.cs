/*
 * Lists the three kinds of play-by-play message: summary, timeout and comment.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay
{
    public enum PlayByPlayMessageType
    {
        Summary,
        Timeout,
        Comment
    }
}
