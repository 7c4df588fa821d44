/*
 * Immutable record of two kickoff yard values; unset ints default to 0, and nothing here checks
 * their range.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;


[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record KickOffRules
{
    public int Yards { get; init; }

    public int SafetyYards { get; init; }
}
