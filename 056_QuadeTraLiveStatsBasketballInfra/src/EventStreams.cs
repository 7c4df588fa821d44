/*
 * Holds the name of the UI event stream as a shared constant.
 */
namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public static class EventStreams
    {
        public const string UiStream = "UiStream";
    }
}
