/*
 * Connection states for status change events; Connected is the enum's default value.
 */
namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream
{
    public enum LiveStreamStatus
    {
        Connected,
        Connecting,
        Disconnected,
        ConnectionFailure
    }
}
