/*
 * Defines constant names for five event streams, so code can refer to each stream through one
 * shared identifier.
 */
namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public static class EventStreams
    {
        public const string UiStream = "UiStream";
        public const string DwhStream = "DwhStream";
        public const string TvfeedStream = "TvFeedStream";
        public const string ReportingStream = "ReportingStream";
        public const string RemoteDataStoreStream = "RemoteDataStoreStream";
    }
}
