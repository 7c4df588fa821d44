/*
 * Carries a new stream status plus an optional message, which stays null when the caller omits it.
 */
namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream
{
    public class LiveStreamStatusChangedEventArgs
    {
        public LiveStreamStatusChangedEventArgs(LiveStreamStatus liveStreamStatus, string message = null)
        {
            LiveStreamStatus = liveStreamStatus;
            Message = message;
        }

        public LiveStreamStatus LiveStreamStatus { get; }
        public string Message { get; }
    }
}
