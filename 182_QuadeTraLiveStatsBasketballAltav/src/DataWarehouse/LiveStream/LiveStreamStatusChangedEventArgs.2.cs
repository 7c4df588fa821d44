/*
 * Immutable event payload carrying a new live stream status and optional message text.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream
{
	public class LiveStreamStatusChangedEventArgs
	{
		public LiveStreamStatus LiveStreamStatus { get; }
		public string Message { get; }

		public LiveStreamStatusChangedEventArgs(LiveStreamStatus liveStreamStatus, string message = null)
		{
			LiveStreamStatus = liveStreamStatus;
			Message = message;
		}
	}
}
