/*
 * Groups the game-format settings of a ruleset into one immutable, serializable record. It covers
 * period counts and lengths, break and shot-clock lengths, rebound, jump-ball, possession and
 * direction switches, and a nested configuration. All members are required init-only properties,
 * so each instance is fully set when built and is changed only by copying it with a with
 * expression.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;

/// <summary>
/// Being a record, it compares by value, checking each property with
/// EqualityComparer&lt;T&gt;.Default. Two rule sets whose reason collections hold equal items in
/// separate objects are equal only if the collection's runtime type overrides Equals.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record GameRules
{
    [DataMember]
    public required Rule<int> NumberOfPeriods { get; init; }

    [DataMember]
    public required Rule<int> PeriodLengthInSeconds { get; init; }

    [DataMember]
    public required Rule<int> OverTimePeriodLengthInSeconds { get; init; }

    [DataMember]
    public required Rule<int> ShotClockLengthInSeconds { get; init; }

    [DataMember]
    public required Rule<int> BreakHalfLengthInSeconds { get; init; }

    [DataMember]
    public required Rule<int> BreakPeriodLengthInSeconds { get; init; }

    [DataMember]
    public required bool IsNoReboundEnabled { get; init; }

    [DataMember]
    public required bool AreReboundsEnabled { get; init; }

    [DataMember]
    public required bool IsDeadBallReboundEnabled { get; init; }

    [DataMember]
    public required bool IsDeadBallAfterJumpBallTeamRebound { get; init; }

    [DataMember]
    public required bool IsDeadBallReboundAfterShotClockViolation { get; init; }

    [DataMember]
    public required bool AddPeriodStartForFirstRegularPeriod { get; init; }

    [DataMember]
    public required bool JumpBallStartsGame { get; init; }

    [DataMember]
    public required bool JumpBallStartsOvertimePeriods { get; init; }

    [DataMember]
    public required bool IsWrongBasketAllowed { get; init; }

    [DataMember]
    public required bool RegisterOffensiveReboundForShotClockViolation { get; init; }

    [DataMember]
    public required JumpBallTurnoverType JumpBallTurnoverType { get; init; }

    /// <summary>
    /// A with copy shares this collection object with the original rather than duplicating it. The
    /// property's type exposes no way to add or remove items through it.
    /// </summary>
    [DataMember]
    public required IReadOnlyCollection<JumpBallSituationReason> JumpBallSituationReasons { get; init; }

    [DataMember]
    public required IReadOnlyCollection<JumpBallSituationReason> JumpBallSituationReasonsTurnoverWithSteal { get; init; }

    [DataMember]
    public required PossessionHandling PossessionHandling { get; init; }

    [DataMember]
    public required bool IsBallPossessionEnabled { get; init; }

    [DataMember]
    public required bool IsShootingDirectionAtHalftimeUpdateEnabled { get; init; }

    [DataMember]
    public required bool IsShootingDirectionEnabled { get; init; }

    [DataMember]
    public required bool IsTeamBenchLocationEnabled { get; init; }

    [DataMember]
    public required bool IsGameTimeRequired { get; init; }

    [DataMember]
    public required bool ActionsWithGameTimeAutomaticOrderingEnabled { get; init; }

    /// <summary>
    /// A with copy refers to the same nested configuration object as the original, since record
    /// copies are shallow.
    /// </summary>
    [DataMember]
    public required GameConfiguration Configuration { get; init; }
}
