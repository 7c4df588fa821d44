/*
 * Lists the four states a feed client reports through its Status.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed
{
    public enum FeedClientStatus
    {
        Running,
        Connecting,
        Failed,
        Stopped,
    }
}
