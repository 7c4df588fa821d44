/*
 * Names shared by the library's Meter and ActivitySource, and the publish-duration histogram.
 */
namespace QuadeTra.Ably.ConnectionPool
{
    public static class Constants
    {
        public const string MeterName = "QuadeTra.Ably.ConnectionPool";
        public const string ActivitySourceName = "QuadeTra.Ably.ConnectionPool";
        public const string AblyPublishDuration = "ably_publish_duration";
    }
}
