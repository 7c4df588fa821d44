/*
 * Immutable per-game-type overtime settings, used four times by OvertimeRules; init-only
 * properties fix the values at construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record GameTypeOvertimeRules
{
    public bool IsEnabled { get; init; }

    /// <summary>
    /// Null means no value was given, which is distinct from 0.
    /// </summary>
    public int? MaxPeriods { get; init; }
    
    public int? PeriodLengthMinutes { get; init; }

    public int TimeoutLimitPerPeriod { get; init; }

    public bool IsExtraPointAttemptEnabled { get; init; }
}
