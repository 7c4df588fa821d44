/*
 * Serializable settings for one feed: an enabled flag, a type, a schema and a list of sources. The
 * list starts empty when built in code, and all members are init-only.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.LocalStorage.Streaming;

[DataContract]
public sealed class FeedSettings
{
    [DataMember(IsRequired = true)]
    public bool IsEnabled { get; init; }

    [DataMember(IsRequired = true)]
    public FeedType Type { get; init; }

    [DataMember(IsRequired = true)]
    public FeedSchema Schema { get; init; }

    [DataMember(IsRequired = true)]
    public List<FeedSource> Sources { get; init; } = new List<FeedSource>();
}
