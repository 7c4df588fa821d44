/*
 * Holds four report page margins as a data contract; each must be set at creation, though null is
 * allowed.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;

[DataContract]
public sealed record PageMargins
{
    [DataMember]
    public required float? Top { get; init; }

    [DataMember]
    public required float? Bottom { get; init; }

    [DataMember]
    public required float? Left { get; init; }

    [DataMember]
    public required float? Right { get; init; }
}
