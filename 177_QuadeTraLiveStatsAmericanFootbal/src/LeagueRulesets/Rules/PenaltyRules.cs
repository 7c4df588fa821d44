/*
 * Immutable penalty configuration: PenaltyDescription entries plus two flags, set once through
 * init.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;


[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record PenaltyRules
{
    /// <summary>
    /// The array's elements stay mutable, and record equality compares the array by reference, not
    /// by its contents.
    /// </summary>
    public PenaltyDescription[] PenaltyDescriptions { get; init; }

    public bool EnforcementSpotsConfigured { get; init; }

    public bool VerifyPenaltiesCanFollowPreviousAction { get; init; }
}
