/*
 * Immutable snapshot of one fixture's publish progress: the last message id, the last acknowledged
 * message id, and whether post-game edits are in progress.
 */
namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream
{
    public class LiveStreamProgress
    {
        public LiveStreamProgress(int lastMessageId, int lastAcknowledgedMessageId, bool postGameEditsInProgress)
        {
            LastMessageId = lastMessageId;
            // This value is not checked against lastMessageId, so any pair of ints is accepted.
            LastAcknowledgedMessageId = lastAcknowledgedMessageId;
            PostGameEditsInProgress = postGameEditsInProgress;
        }

        public int LastMessageId { get; }
        public int LastAcknowledgedMessageId { get; }
        public bool PostGameEditsInProgress { get; }
    }
}
