/*
 * The two run states a file publisher reports through its Status.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
{
    public enum FilePublisherStatus
    {
        Running,
        Stopped,
    }
}
