/*
 * Read-only data passed with RemoteStorageStatusChanged: the fixture id, the last published and
 * last registered event sequence numbers, and whether the finalized game has been published.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class RemoteStorageStatusChangedEventArgs
    {
        /// <summary>
        /// Stores each argument as given, with no validation and no ordering required between the
        /// two sequence numbers.
        /// </summary>
        public RemoteStorageStatusChangedEventArgs(string fixtureId, int lastPublishedEventSequenceNo, int lastRegisteredEventSequenceNo, bool isFinalizedGamePublished)
        {
            FixtureId = fixtureId;
            LastPublishedEventSequenceNo = lastPublishedEventSequenceNo;
            LastRegisteredEventSequenceNo = lastRegisteredEventSequenceNo;
            IsFinalizedGamePublished = isFinalizedGamePublished;
        }

        public string FixtureId { get; }

        public int LastPublishedEventSequenceNo { get; }

        public int LastRegisteredEventSequenceNo { get; }

        public bool IsFinalizedGamePublished { get; }
    }
}
