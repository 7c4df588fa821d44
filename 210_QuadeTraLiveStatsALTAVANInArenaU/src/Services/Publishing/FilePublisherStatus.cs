/*
 * The two states an IFilePublisher reports through Status and StatusChanged.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
    public enum FilePublisherStatus
    {
        Running,
        Stopped
    }
}
