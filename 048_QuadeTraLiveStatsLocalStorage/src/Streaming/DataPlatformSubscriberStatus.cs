/*
 * Serializable subscriber progress for one fixture: the last subscribed message id as text and as
 * raw bytes. FixtureId is init-only, while the two ids can be updated in place.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.Streaming;

[DataContract]
public sealed class DataPlatformSubscriberStatus
{
    [DataMember(IsRequired = true)]
    public required string FixtureId { get; init; }

    [DataMember(IsRequired = true)]
    public required string LastSubscribedMessageId { get; set; }

    [DataMember(IsRequired = true)]
    public required byte[] LastSubscribedRawMessageId { get; set; }
}
