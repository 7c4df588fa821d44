/*
 * Identifies an entity by up to three keys. As a sealed record with init-only parts, two Ids
 * compare equal when all three values match, nulls included.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed record Id
{
    [DataMember(Name = "quadeTraId")]
    public long? QuadeTraId { get; init; }

    [DataMember(Name = "statsEngineId")]
    public long? StatsEngineId { get; init; }

    [DataMember(Name = "statsEngineExternalId")]
    public string? StatsEngineExternalId { get; init; }
}
