using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Comparison;

/// <summary>
/// The differing properties of one part of two game setups: a setup section ("generalInfo",
/// "rules", "team1Info", ...) and, for a person in a list ("team1Players", "officials", ...), that
/// person's id.
/// </summary>
[DataContract]
public sealed class ComparisonResultModel
{
    [DataMember(Name = "section", IsRequired = true)]
    public string Section { get; init; }

    [DataMember(Name = "id", IsRequired = false)]
    public IdViewModel? Id { get; init; }

    [DataMember(Name = "properties", IsRequired = true)]
    public ComparisonResult[] Properties { get; init; }
}
