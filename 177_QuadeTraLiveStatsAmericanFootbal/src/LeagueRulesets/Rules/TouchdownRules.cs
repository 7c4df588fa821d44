/*
 * Immutable data-contract record of the points a touchdown scores under a league ruleset. Zero
 * points is omitted when serialized.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record TouchdownRules
{
    [DataMember(EmitDefaultValue = false)]
    public int Points { get; init; }
}
