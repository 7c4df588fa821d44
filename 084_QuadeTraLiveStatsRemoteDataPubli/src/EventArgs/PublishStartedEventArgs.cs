/*
 * Publish-state data that adds the last published event and message sequence numbers reported when
 * publishing starts; either number may be null. The two constructors differ only in whether a
 * sport id is set on the base.
 */
namespace QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;

public class PublishStartedEventArgs : PublishStateEventArgs
{
    public int? LastPublishedEventSequenceNo { get; }
    public int? LastPublishedMessageSequenceNo { get; }

    public PublishStartedEventArgs(string fixtureId, int? lastPublishedEventSequenceNo, int? lastPublishedMessageSequenceNo) : base(
        fixtureId)
    {
        LastPublishedEventSequenceNo = lastPublishedEventSequenceNo;
        LastPublishedMessageSequenceNo = lastPublishedMessageSequenceNo;
    }

    public PublishStartedEventArgs(string fixtureId, int sportId, int? lastPublishedEventSequenceNo, int? lastPublishedMessageSequenceNo)
        : base(fixtureId, sportId)
    {
        LastPublishedEventSequenceNo = lastPublishedEventSequenceNo;
        LastPublishedMessageSequenceNo = lastPublishedMessageSequenceNo;
    }
}
