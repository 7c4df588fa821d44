/*
 * Serializable remote-store progress for one fixture, holding the last published event sequence
 * number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.Streaming;

[DataContract]
public class RemoteStorePublishStatus
{
    [DataMember(IsRequired = true)]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true)]
    public int LastPublishedEventSequenceNo { get; set; }
}
