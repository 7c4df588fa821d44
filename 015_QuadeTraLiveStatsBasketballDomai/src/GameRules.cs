/*
 * Immutable set of rules for a game. The constructor validates the period count, the period
 * lengths and two foul limits, then stores every setting. Equality compares all stored settings.
 * GetNextPeriod and GetPeriod build Period values from these rules, and GetNextPeriod moves into
 * overtime once the regulation periods run out.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

internal sealed class GameRules : ValueObjectBase
{
    /// <summary>
    /// Gets the number of periods.
    /// <remarks>The number of periods for a basketball game is either 2 or 4.
    /// </remarks>
    /// </summary>
    public int NumberOfPeriods { get; }

    /// <summary>
    /// Gets the length of a period.
    /// </summary>
    public TimeSpan PeriodLength { get; }

    /// <summary>
    /// Gets the overtime period length.
    /// </summary>
    public TimeSpan OverTimePeriodLength { get; }

    /// <summary>
    /// Gets the break period length.
    /// </summary>
    public TimeSpan BreakPeriodLength { get; }

    /// <summary>
    /// Gets the break half length.
    /// </summary>
    public TimeSpan BreakHalfLength { get; }

    /// <summary>
    /// Gets the shot clock length.
    /// </summary>
    public TimeSpan ShotClockLength { get; }

    /// <summary>
    /// Gets the method used for calculating player efficiency for the box score.
    /// </summary>
    public string EfficiencyFormula { get; }

    /// <summary>
    /// Gets the number of allowed personal fouls.
    /// </summary>
    public int NumberOfAllowedPersonalFouls { get; }

    /// <summary>
    /// Gets the number of team fouls before one and one.
    /// </summary>
    public int NumberOfTeamFoulsBeforeOneAndOne { get; }

    /// <summary>
    /// Gets the number of team fouls before bonus.
    /// </summary>
    public int NumberOfTeamFoulsBeforeBonus { get; }

    /// <summary>
    /// Gets the number of allowed technical fouls.
    /// </summary>
    public int NumberOfAllowedTechnicalFouls { get; }

    /// <summary>
    /// The timeout counting style and the per-period, per-half and overtime maxima are stored as
    /// given, with no range check.
    /// </summary>
    public TimeoutCountingStyleDto TimeoutCountingStyle { get; }
    public int MaxTimeoutsCountPeriod1 { get; }
    public int MaxTimeoutsCountPeriod2 { get; }
    public int MaxTimeoutsCountPeriod3 { get; }
    public int MaxTimeoutsCountPeriod4 { get; }
    public int MaxTimeoutsCountHalf1 { get; }
    public int MaxTimeoutsCountHalf2 { get; }
    public int MaxTimeoutsCountOvertime { get; }
    public ReadOnlySet<ActionSubtypeDto> AvailableTimeoutTypes { get; }
    /// <summary>
    /// These feature switches are stored unchanged and nothing in this class reads them. They still
    /// take part in equality, so changing any one of them makes two rule sets unequal.
    /// </summary>
    public bool IsDeadBallReboundsRegistrationEnabled { get; }
    public bool JumpBallStartsOvertimePeriods { get; }
    public bool RegisterOffensiveReboundForShotClockViolation { get; }
    public PossessionHandling PossessionHandling { get; }
    public bool IsDeadBallAfterJumpBallTeamRebound { get; }
    public bool IsDeadBallReboundAfterShotClockViolation { get; }
    public bool IsCourtLocationForTurnoverSupported { get; }
    public bool IsCourtLocationForFoulSupported { get; }
    public bool IsCourtLocationForShotSupported { get; }
    public bool IsTurnoverEnabled { get; }
    public bool IsBallPossessionEnabled { get; }
    public bool IsShootingDirectionEnabled { get; }
    public bool IsTeamBenchLocationEnabled { get; }

    /// <summary>
    /// Only five arguments are checked, in this order, so the first invalid one decides the error
    /// code. Break lengths, shot clock, technical fouls, one-and-one and timeout values are stored
    /// as given.
    /// </summary>
    public GameRules(int numberOfPeriods, TimeSpan periodLength, TimeSpan overTimePeriodLength, TimeSpan breakPeriodLength, TimeSpan breakHalfLength, TimeSpan shotClockLength, int numberOfAllowedTechnicalFouls, string efficiencyFormula, int numberOfAllowedPersonalFouls, int numberOfTeamFoulsBeforeOneAndOne, int numberOfTeamFoulsBeforeBonus, TimeoutCountingStyleDto timeoutCountingStyle, int maxTimeoutsCountPeriod1, int maxTimeoutsCountPeriod2, int maxTimeoutsCountPeriod3, int maxTimeoutsCountPeriod4, int maxTimeoutsCountHalf1, int maxTimeoutsCountHalf2, int maxTimeoutsCountOvertime, IEnumerable<ActionSubtypeDto> availableTimeoutTypes, bool isDeadBallReboundsRegistrationEnabled, bool jumpBallStartsOvertimePeriods, bool registerOffensiveReboundForShotClockViolation, PossessionHandling possessionHandling, bool isDeadBallAfterJumpBallTeamRebound, bool isDeadBallReboundAfterShotClockViolation, bool isCourtLocationForTurnoverSupported, bool isCourtLocationForFoulSupported, bool isCourtLocationForShotSupported, bool isTurnoverEnabled, bool isBallPossessionEnabled, bool isShootingDirectionEnabled, bool isTeamBenchLocationEnabled)
    {
        // The period count is checked with NotIn against 2 and 4.
        if (numberOfPeriods.NotIn(2, 4))
        {
            EnumExtensions.Throw(ErrorCode.InvalidNumberOfPeriods, Resources.InvalidNumberOfPeriods);
        }

        // Zero and negative lengths both fail because the test is TotalMilliseconds <= 0; a length
        // of 1 ms passes. The overtime check below uses the same test.
        if (periodLength.TotalMilliseconds <= 0)
        {
            EnumExtensions.Throw(ErrorCode.InvalidPeriodLength, Resources.InvalidPeriodLength);
        }

        if (overTimePeriodLength.TotalMilliseconds <= 0)
        {
            EnumExtensions.Throw(ErrorCode.InvalidOtPeriodLength, Resources.InvalidOtPeriodLength);
        }

        // Personal fouls and team fouls before bonus must each be at least 1; zero is rejected.
        if (numberOfAllowedPersonalFouls <= 0)
        {
            EnumExtensions.Throw(ErrorCode.InvalidNumberOfPersonalFouls, Resources.InvalidNumberOfPersonalFouls);
        }

        if (numberOfTeamFoulsBeforeBonus <= 0)
        {
            EnumExtensions.Throw(ErrorCode.InvalidNumberOfFoulsBeforeBonus, Resources.InvalidNumberOfFoulsBeforeBonus);
        }

        // Assignments come after all checks, so the stored values are only reached once every
        // checked argument has passed.
        NumberOfPeriods = numberOfPeriods;
        PeriodLength = periodLength;
        OverTimePeriodLength = overTimePeriodLength;
        BreakPeriodLength = breakPeriodLength;
        BreakHalfLength = breakHalfLength;
        ShotClockLength = shotClockLength;
        NumberOfAllowedTechnicalFouls = numberOfAllowedTechnicalFouls;
        EfficiencyFormula = efficiencyFormula;
        NumberOfAllowedPersonalFouls = numberOfAllowedPersonalFouls;
        NumberOfTeamFoulsBeforeOneAndOne = numberOfTeamFoulsBeforeOneAndOne;
        NumberOfTeamFoulsBeforeBonus = numberOfTeamFoulsBeforeBonus;
        TimeoutCountingStyle = timeoutCountingStyle;
        MaxTimeoutsCountPeriod1 = maxTimeoutsCountPeriod1;
        MaxTimeoutsCountPeriod2 = maxTimeoutsCountPeriod2;
        MaxTimeoutsCountPeriod3 = maxTimeoutsCountPeriod3;
        MaxTimeoutsCountPeriod4 = maxTimeoutsCountPeriod4;
        MaxTimeoutsCountHalf1 = maxTimeoutsCountHalf1;
        MaxTimeoutsCountHalf2 = maxTimeoutsCountHalf2;
        MaxTimeoutsCountOvertime = maxTimeoutsCountOvertime;
        IsDeadBallReboundsRegistrationEnabled = isDeadBallReboundsRegistrationEnabled;
        JumpBallStartsOvertimePeriods = jumpBallStartsOvertimePeriods;
        AvailableTimeoutTypes = new ReadOnlySet<ActionSubtypeDto>(availableTimeoutTypes);
        RegisterOffensiveReboundForShotClockViolation = registerOffensiveReboundForShotClockViolation;
        PossessionHandling = possessionHandling;
        IsDeadBallAfterJumpBallTeamRebound = isDeadBallAfterJumpBallTeamRebound;
        IsDeadBallReboundAfterShotClockViolation = isDeadBallReboundAfterShotClockViolation;
        IsCourtLocationForTurnoverSupported = isCourtLocationForTurnoverSupported;
        IsCourtLocationForFoulSupported = isCourtLocationForFoulSupported;
        IsCourtLocationForShotSupported = isCourtLocationForShotSupported;
        IsTurnoverEnabled = isTurnoverEnabled;
        IsBallPossessionEnabled = isBallPossessionEnabled;
        IsShootingDirectionEnabled = isShootingDirectionEnabled;
        IsTeamBenchLocationEnabled = isTeamBenchLocationEnabled;
    }

    /// <summary>
    /// Every stored setting is a component, so two GameRules that differ in any single limit,
    /// length, formula or flag are unequal.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return NumberOfPeriods;
        yield return PeriodLength;
        yield return OverTimePeriodLength;
        yield return BreakPeriodLength;
        yield return BreakHalfLength;
        yield return ShotClockLength;
        yield return NumberOfAllowedPersonalFouls;
        yield return NumberOfTeamFoulsBeforeOneAndOne;
        yield return NumberOfTeamFoulsBeforeBonus;
        yield return NumberOfAllowedTechnicalFouls;
        yield return EfficiencyFormula;
        yield return TimeoutCountingStyle;
        yield return MaxTimeoutsCountPeriod1;
        yield return MaxTimeoutsCountPeriod2;
        yield return MaxTimeoutsCountPeriod3;
        yield return MaxTimeoutsCountPeriod4;
        yield return MaxTimeoutsCountHalf1;
        yield return MaxTimeoutsCountHalf2;
        yield return MaxTimeoutsCountOvertime;
        yield return AvailableTimeoutTypes;
        yield return IsDeadBallReboundsRegistrationEnabled;
        yield return JumpBallStartsOvertimePeriods;
        yield return RegisterOffensiveReboundForShotClockViolation;
        yield return PossessionHandling;
        yield return IsDeadBallAfterJumpBallTeamRebound;
        yield return IsDeadBallReboundAfterShotClockViolation;
        yield return IsCourtLocationForTurnoverSupported;
        yield return IsCourtLocationForFoulSupported;
        yield return IsCourtLocationForShotSupported;
        yield return IsTurnoverEnabled;
        yield return IsBallPossessionEnabled;
        yield return IsShootingDirectionEnabled;
        yield return IsTeamBenchLocationEnabled;
    }

    /// <summary>
    /// Returns the next period for the specified period.
    /// </summary>
    /// <param name="currentPeriod">The current period.</param>
    public Period GetNextPeriod(Period currentPeriod)
    {
        Guard.ArgumentNotNull(currentPeriod, nameof(currentPeriod));

        // The next period keeps the current length and overtime flag and increments the number.
        // The exception is a regulation period whose successor would pass NumberOfPeriods.
        int nextPeriodNumber = currentPeriod.Number + 1;

        // The next period inherits the current length rather than PeriodLength, so a regulation
        // period built with a different length passes that length on.
        TimeSpan length = currentPeriod.Length;

        bool isOvertime = currentPeriod.IsOvertime;

        // With 4 periods, period 3 becomes 4 with period 3's length, and period 4 becomes overtime
        // 1 with OverTimePeriodLength. Overtime 1 becomes overtime 2 and keeps its length, because
        // overtime numbers are never capped.
        if (!isOvertime && nextPeriodNumber > NumberOfPeriods)
        {
            // Overtime numbering restarts at 1. In a 2-period game, after period 2 comes Period(1,
            // OverTimePeriodLength, true).
            nextPeriodNumber = 1;
            length = OverTimePeriodLength;
            isOvertime = true;
        }

        return new Period(nextPeriodNumber, length, isOvertime);
    }

    /// <summary>
    /// Returns the period for the specified period number.
    /// </summary>
    /// <param name="periodNumber">Number of period.</param>
    /// <param name="isOvertime">True if period is Overtime</param>
    /// <returns>The <see cref="Period"/>.</returns>
    public Period GetPeriod(int periodNumber, bool isOvertime)
    {
        // Builds a period without checking periodNumber against NumberOfPeriods, and only the
        // overtime flag picks the length. For example, (2, true) gives overtime 2 with
        // OverTimePeriodLength, and (7, false) gives period 7 with PeriodLength.
        return new Period(periodNumber, isOvertime ? OverTimePeriodLength : PeriodLength, isOvertime);
    }
}
