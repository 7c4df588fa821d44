/*
 * Immutable serializable record holding two scoreboard flags that are set independently; neither
 * flag constrains the other here.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Scoreboards;

[ExcludeFromCodeCoverage]
[DataContract]
public sealed record ScoreboardConfiguration
{
    [DataMember]
    public required bool IsScoreboardEnabled { get; init; }

    [DataMember]
    public required bool DoesScoreboardViewExist { get; init; }
}
