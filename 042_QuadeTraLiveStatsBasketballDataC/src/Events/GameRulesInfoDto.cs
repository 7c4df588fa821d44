/*
 * Holds the rule set of a basketball game as one serializable object: period and break lengths,
 * foul limits, timeout limits and feature switches. Every member is required, so C# code must set
 * all of them in an object initializer, and adding a member breaks each existing construction site
 * until it supplies the new value. The DataMember names are the serialized keys, so changing a
 * Name changes the wire format, while renaming a property alone does not.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using System;
using System.Runtime.Serialization;

[DataContract]
public sealed class GameRulesInfoDto
{
    [DataMember(Name = "numberOfPeriods")]
    public required int NumberOfPeriods { get; set; }

    /// <summary>
    /// Regular and overtime period lengths are kept apart, so a game that reaches overtime needs
    /// both PeriodLength and OverTimePeriodLength.
    /// </summary>
    [DataMember(Name = "periodLength")]
    public required TimeSpan PeriodLength { get; set; }

    [DataMember(Name = "overTimePeriodLength")]
    public required TimeSpan OverTimePeriodLength { get; set; }

    /// <summary>
    /// The personal and technical foul limits and the two team-foul thresholds are plain ints with
    /// no range or ordering checks in this type.
    /// </summary>
    [DataMember(Name = "numberOfAllowedPersonalFouls")]
    public required int NumberOfAllowedPersonalFouls { get; set; }

    [DataMember(Name = "numberOfTeamFoulsBeforeOneAndOne")]
    public required int NumberOfTeamFoulsBeforeOneAndOne { get; set; }

    [DataMember(Name = "numberOfTeamFoulsBeforeBonus")]
    public required int NumberOfTeamFoulsBeforeBonus { get; set; }

    [DataMember(Name = "breakPeriodLength")]
    public required TimeSpan BreakPeriodLength { get; set; }

    [DataMember(Name = "breakHalfLength")]
    public required TimeSpan BreakHalfLength { get; set; }

    [DataMember(Name = "shotClockLength")]
    public required TimeSpan ShotClockLength { get; set; }

    [DataMember(Name = "numberOfAllowedTechnicalFouls")]
    public required int NumberOfAllowedTechnicalFouls { get; set; }

    /// <summary>
    /// EfficiencyFormula is carried as an opaque string; this type neither parses nor validates it.
    /// </summary>
    [DataMember(Name = "efficiencyFormula")]
    public required string EfficiencyFormula { get; set; }

    [DataMember(Name = "isCourtLocationForTurnoverSupported")]
    public required bool IsCourtLocationForTurnoverSupported { get; set; } = true;

    [DataMember(Name = "isCourtLocationForFoulSupported")]
    public required bool IsCourtLocationForFoulSupported { get; set; } = true;

    [DataMember(Name = "isCourtLocationForShotSupported")]
    public required bool IsCourtLocationForShotSupported { get; set; } = true;

    [DataMember(Name = "isTurnoverEnabled")]
    public required bool IsTurnoverEnabled { get; set; } = true;

    [DataMember(Name = "isBallPossessionEnabled")]
    public required bool IsBallPossessionEnabled { get; set; } = true;

    [DataMember(Name = "isShootingDirectionEnabled")]
    public required bool IsShootingDirectionEnabled { get; set; } = true;

    [DataMember(Name = "isTeamBenchLocationEnabled")]
    public required bool IsTeamBenchLocationEnabled { get; set; } = true;

    /// <summary>
    /// Timeout limits for four periods, two halves and overtime are all stored next to
    /// TimeoutCountingStyle; this type keeps all seven counts whichever style is chosen and does
    /// not tie them to NumberOfPeriods.
    /// </summary>
    [DataMember(Name = "timeoutCountingStyle")]
    public required TimeoutCountingStyleDto TimeoutCountingStyle { get; set; }

    [DataMember(Name = "maxTimeoutsCountPeriod1")]
    public required int MaxTimeoutsCountPeriod1 { get; set; }

    [DataMember(Name = "maxTimeoutsCountPeriod2")]
    public required int MaxTimeoutsCountPeriod2 { get; set; }

    [DataMember(Name = "maxTimeoutsCountPeriod3")]
    public required int MaxTimeoutsCountPeriod3 { get; set; }

    [DataMember(Name = "maxTimeoutsCountPeriod4")]
    public required int MaxTimeoutsCountPeriod4 { get; set; }

    [DataMember(Name = "maxTimeoutsCountHalf1")]
    public required int MaxTimeoutsCountHalf1 { get; set; }

    [DataMember(Name = "maxTimeoutsCountHalf2")]
    public required int MaxTimeoutsCountHalf2 { get; set; }

    [DataMember(Name = "maxTimeoutsCountOvertime")]
    public required int MaxTimeoutsCountOvertime { get; set; }

    /// <summary>
    /// required forces an assignment, not a non-null value at run time; an empty array is also
    /// accepted.
    /// </summary>
    [DataMember(Name = "availableTimeoutTypes")]
    public required ActionSubtypeDto[] AvailableTimeoutTypes { get; set; }

    /// <summary>
    /// The dead-ball, rebound and possession switches are independent booleans, stored as given
    /// with no cross-checks between them.
    /// </summary>
    [DataMember(Name = "isDeadBallRegistrationEnabled")]
    public required bool IsDeadBallRegistrationEnabled { get; set; }

    [DataMember(Name = "jumpBallStartsOvertimePeriods")]
    public required bool JumpBallStartsOvertimePeriods { get; set; }

    [DataMember(Name = "registerReboundForShotClockViolation")]
    public required bool RegisterReboundForShotClockViolation { get; set; }

    [DataMember(Name = "possessionHandling")]
    public required PossessionHandlingDto PossessionHandling { get; set; }

    [DataMember(Name = "isDeadBallAfterJumpBallTeamRebound")]
    public required bool IsDeadBallAfterJumpBallTeamRebound { get; set; }

    [DataMember(Name = "isDeadBallReboundAfterShotClockViolation")]
    public required bool IsDeadBallReboundAfterShotClockViolation { get; set; }
}
