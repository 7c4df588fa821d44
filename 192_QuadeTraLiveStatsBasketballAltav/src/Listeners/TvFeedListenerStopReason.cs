/*
 * Reasons a feed listener gives when it stops listening.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Listeners
{
    public enum TvFeedListenerStopReason
    {
        Unspecified,
        User,
        SocketError,
        Disposing,
        Error
    }
}
