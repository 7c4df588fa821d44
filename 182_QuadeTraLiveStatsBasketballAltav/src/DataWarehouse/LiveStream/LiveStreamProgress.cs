namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream
{
	/// <summary>
	/// Represents the progress of the sent messages.
	/// </summary>
	public class LiveStreamProgress
	{
		/// <summary>
		/// The last message Id sent.
		/// </summary>
		public int LastMessageId { get; }

		/// <summary>
		/// The last message Id which is acknowledged.
		/// </summary>
		public int LastAcknowledgedMessageId { get; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="lastMessageId">The last message Id sent.</param>
		/// <param name="lastAcknowledgedMessageId">The last message Id acknowledged.</param>
		public LiveStreamProgress(int lastMessageId, int lastAcknowledgedMessageId)
		{
			// Both values are stored as given; nothing checks that the acknowledged Id is at or
			// below the last sent Id.
			LastMessageId = lastMessageId;
			LastAcknowledgedMessageId = lastAcknowledgedMessageId;
		}
	}
}
