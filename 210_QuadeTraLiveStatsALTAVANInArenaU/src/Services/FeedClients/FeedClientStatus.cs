/*
 * States an IFeedClient reports through Status and its StatusChanged event.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.FeedClients
{
    public enum FeedClientStatus
    {
        Running,
        Connecting,
        Failed,
        Stopped
    }
}
