/*
 * Immutable record holding one int points value for a safety; if unset, it defaults to 0.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;


[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record SafetyRules
{
    public int Points { get; init; }
}
