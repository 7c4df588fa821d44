/*
 * Immutable event data for one fixture and one data type, either events or messages. It reports
 * the last published sequence number next to the last registered one, so a listener can compare
 * the two.
 */
using QuadeTra.LiveStats.RemoteData.Publisher.Models;

namespace QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;

public class PublishStatusChangedEventArgs : System.EventArgs
{
    public string FixtureId { get; }
    public int LastPublishedSequenceNo { get; }
    public int LastRegisteredSequenceNo { get; }
    public RemoteDataType Type { get; }

    public PublishStatusChangedEventArgs(string fixtureId, int lastPublishedSequenceNo, int lastRegisteredSequenceNo, RemoteDataType type)
    {
        FixtureId = fixtureId;
        LastPublishedSequenceNo = lastPublishedSequenceNo;
        LastRegisteredSequenceNo = lastRegisteredSequenceNo;
        Type = type;
    }
}
