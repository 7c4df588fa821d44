/*
 * Gives, as a data contract, the minimum and maximum number of officials of one type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;

[DataContract]
public sealed record OfficialsCardinality
{
    [DataMember]
    public required OfficialType OfficialType { get; init; }

    [DataMember]
    public required int Min { get; init; }

    [DataMember]
    public required int Max { get; init; }
}
