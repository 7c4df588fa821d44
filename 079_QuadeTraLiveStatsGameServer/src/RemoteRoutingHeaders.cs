/*
 * Header names that identify the source and destination hosts of routed messages.
 */
namespace QuadeTra.LiveStats.GameServer
{
    public static class RemoteRoutingHeaders
    {
        public const string SourceHost = "[SourceHost]";
        public const string DestinationHost = "[DestinationHost]";
    }
}
