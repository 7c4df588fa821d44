/*
 * Serializable flag that records whether a fixture's reports have been published.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.Streaming;

[DataContract]
public sealed class ReportStorePublishStatus
{
    [DataMember(IsRequired = true)]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true)]
    public bool IsPublished { get; set; }
}
