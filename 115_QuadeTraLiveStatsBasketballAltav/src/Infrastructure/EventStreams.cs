/*
 * Holds the names of four event streams as string constants, so code can refer to them without
 * repeating the literals.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure
{
    public static class EventStreams
    {
        public const string UiStream = "UiStream";
        public const string DwhStream = "DwhStream";
        public const string TvfeedStream = "TvFeedStream";
        public const string ReportingStream = "ReportingStream";
    }
}
