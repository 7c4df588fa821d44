/*
 * Serializable remote-publisher progress for one fixture: the last published event sequence number
 * and the last published message sequence number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.Streaming;

[DataContract]
public class RemotePublisherPublishStatus
{
    [DataMember(IsRequired = true)]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true)]
    public int LastPublishedEventSequenceNo { get; set; }

    [DataMember(IsRequired = true)]
    public int LastPublishedMessageSequenceNo { get; set; }
}
