/*
 * Immutable snapshot of stream progress: the id of the last message and of the last acknowledged
 * message, both fixed at construction.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream
{
    public sealed class LiveStreamProgress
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
