/*
 * Immutable record pairing a flag with a minimum yard value; both are set once through init and
 * default to false and 0.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;


[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record MissedFieldGoalRules
{
    public bool IsNextLineOfScrimmageCalculatedFromHolderPosition { get; init; }

    public int MinimumNextLineOfScrimmageYards { get; init; }
}
