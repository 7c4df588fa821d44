/*
 * Snapshot of a ruleset's counts, durations and feature switches. It has no constructor and every
 * property is required, so code must set all of them in an object initializer. Data-contract
 * deserialization does not run that compiler check, so a deserialized instance can still hold
 * defaults for members missing from the payload.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed class GameRulesInfo
{
    [DataMember]
    public required int NumberOfPeriods { get; set; }

    [DataMember]
    public required TimeSpan PeriodLength { get; set; }

    [DataMember]
    public required TimeSpan OverTimePeriodLength { get; set; }

    [DataMember]
    public required int NumberOfAllowedPersonalFouls { get; set; }

    /// <summary>
    /// Two team-foul thresholds are kept side by side, one for the one-and-one and one for the
    /// bonus. Nothing here relates or orders them.
    /// </summary>
    [DataMember]
    public required int NumberOfTeamFoulsBeforeOneAndOne { get; set; }

    [DataMember]
    public required int NumberOfTeamFoulsBeforeBonus { get; set; }

    [DataMember]
    public required TimeSpan BreakPeriodLength { get; set; }

    [DataMember]
    public required TimeSpan BreakHalfLength { get; set; }

    [DataMember]
    public required TimeSpan ShotClockLength { get; set; }

    [DataMember]
    public required int NumberOfAllowedTechnicalFouls { get; set; }

    /// <summary>
    /// Held as a plain string; this class neither parses nor checks it.
    /// </summary>
    [DataMember]
    public required string EfficiencyFormula { get; set; }

    [DataMember]
    public required TimeoutCountingStyleDto TimeoutCountingStyle { get; set; }

    /// <summary>
    /// Timeout limits per period, per half and for overtime are all stored together, next to
    /// TimeoutCountingStyle. Nothing in this class picks which set applies.
    /// </summary>
    [DataMember]
    public required int MaxTimeoutsCountPeriod1 { get; set; }

    [DataMember]
    public required int MaxTimeoutsCountPeriod2 { get; set; }

    [DataMember]
    public required int MaxTimeoutsCountPeriod3 { get; set; }

    [DataMember]
    public required int MaxTimeoutsCountPeriod4 { get; set; }

    [DataMember]
    public required int MaxTimeoutsCountHalf1 { get; set; }

    [DataMember]
    public required int MaxTimeoutsCountHalf2 { get; set; }

    [DataMember]
    public required int MaxTimeoutsCountOvertime { get; set; }

    /// <summary>
    /// The required modifier only forces an assignment; an empty array satisfies it.
    /// </summary>
    [DataMember]
    public required ActionSubtype[] AvailableTimeoutTypes { get; set; }

    [DataMember]
    public required bool IsDeadBallRegistrationEnabled { get; set; }

    [DataMember]
    public required bool JumpBallStartsOvertimePeriods { get; set; }

    [DataMember]
    public required bool UseShotClockViolationInsteadOf24Sec { get; set; }

    [DataMember]
    public required GameSetup.PossessionHandling PossessionHandlingPerPeriod { get; set; }

    [DataMember]
    public required bool IsDeadBallAfterJumpBallTeamRebound { get; set; }

    [DataMember]
    public required bool IsDeadBallReboundAfterShotClockViolation { get; set; }

    /// <summary>
    /// These court-location switches for turnovers, fouls and shots are independent of the
    /// Is*Enabled flags below, and this class links none of them.
    /// </summary>
    [DataMember]
    public required bool IsTurnoverCourtLocationSupported { get; set; }

    [DataMember]
    public required bool IsFoulCourtLocationSupported { get; set; }

    [DataMember]
    public required bool IsShotCourtLocationSupported { get; set; }

    [DataMember]
    public required bool IsTurnoverEnabled { get; set; }

    [DataMember]
    public required bool IsBallPossessionEnabled { get; set; }

    [DataMember]
    public required bool IsShootingDirectionEnabled { get; set; }

    [DataMember]
    public required bool IsTeamBenchLocationEnabled { get; set; }
}
