/*
 * Gives, as a data contract, the minimum and maximum number of team members of one type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;

[DataContract]
public sealed record TeamStaffCardinality
{
    [DataMember]
    public required TeamMemberType TeamMemberType { get; init; }

    [DataMember]
    public required int Min { get; init; }

    [DataMember]
    public required int Max { get; init; }
}
