/*
 * Serializable record of the last acknowledged message id for a fixture's live stream.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.Streaming;

[DataContract]
public class LiveStreamPublishStatus
{
    [DataMember(IsRequired = true)]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true)]
    public int LastAcknowledgedMessageId { get; set; }
}
