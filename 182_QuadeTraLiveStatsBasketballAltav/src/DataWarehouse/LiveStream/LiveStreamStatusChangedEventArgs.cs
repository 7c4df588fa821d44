namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream
{
	/// <inheritdoc />
	public class LiveStreamStatusChangedEventArgs
	{
		/// <summary>
		/// The associated <see cref="LiveStreamStatus"/>.
		/// </summary>
		public LiveStreamStatus LiveStreamStatus { get; }

		/// <summary>
		/// A message associated with this event.
		/// </summary>
		public string Message { get; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="liveStreamStatus">The associated <see cref="LiveStreamStatus"/>.</param>
		/// <param name="message">A message associated with this event.</param>
		public LiveStreamStatusChangedEventArgs(LiveStreamStatus liveStreamStatus, string message = null)
		{
			// Message defaults to null, so handlers must allow for a status change that carries no
			// text.
			LiveStreamStatus = liveStreamStatus;
			Message = message;
		}
	}
}
