/*
 * Serializable record that wraps one scoreboard configuration, which must be supplied at
 * construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Scoreboards;

[ExcludeFromCodeCoverage]
[DataContract]
public sealed record ScoreboardRules
{
    [DataMember]
    public required ScoreboardConfiguration Configuration { get; init; }
}
