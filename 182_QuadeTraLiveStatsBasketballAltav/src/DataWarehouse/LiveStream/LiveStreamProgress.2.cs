/*
 * Immutable pair of the last message id sent and the last one acknowledged.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream
{
	public class LiveStreamProgress
	{
		public int LastMessageId { get; }
		public int LastAcknowledgedMessageId { get; }

		public LiveStreamProgress(int lastMessageId, int lastAcknowledgedMessageId)
		{
			LastMessageId = lastMessageId;
			LastAcknowledgedMessageId = lastAcknowledgedMessageId;
		}
	}
}
