/*
 * Immutable overtime settings: shared yard values, two optional shootout values, and four
 * GameTypeOvertimeRules sets (one default and one per season phase); records compare them by
 * value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record OvertimeRules
{
    public int SnapYards { get; init; }

    public int KickoffYards { get; init; }

    public int? ShootoutPeriod { get; init; }

    public int? ShootoutTryYards { get; init; }

    /// <summary>
    /// Reference-typed; stays null unless the initializer sets it.
    /// </summary>
    public GameTypeOvertimeRules DefaultRules { get; init; }

    public GameTypeOvertimeRules PreseasonRules { get; init; } 

    public GameTypeOvertimeRules RegularSeasonRules { get; init; }

    public GameTypeOvertimeRules PostseasonRules { get; init; }
}
