/*
 * Immutable payload for RemoteStorageStatusChanged: a fixture id, two event sequence numbers, and
 * whether a finalized game has been published. GameEventsAggregator passes 0 for both sequence
 * numbers, so its listeners learn only the fixture and the finalization flag.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage
{
    public class RemoteStorageStatusChangedEventArgs
    {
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
