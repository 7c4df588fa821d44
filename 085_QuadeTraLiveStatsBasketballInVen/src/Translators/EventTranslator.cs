/*
 * Converts enum values from the in-venue feed's DTO contracts into the LiveStats domain enums, one
 * switch expression per source type, with no shared state and no required call order. A DTO's
 * "unknown" or "not specified" member, or a null subtype, becomes null or Unspecified rather than
 * an error. A value outside a type's declared members throws ArgumentOutOfRangeException.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using PlayerYear = QuadeTra.LiveStats.Basketball.DataContracts.Events.PlayerYearDto;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Translators;

internal static class EventTranslator
{
    /// <summary>
    /// Returns a tri-state: true for Home, false for Away, and null for Unknown, so callers must
    /// handle the case where the side is not known. The thrown exception carries its message text
    /// in the parameter-name slot.
    /// </summary>
    public static bool? IsHomeCompetitor(TeamAdvantageDto teamAdvantage)
    {
        return teamAdvantage switch
        {
            TeamAdvantageDto.Unknown => null,
            TeamAdvantageDto.Away => false,
            TeamAdvantageDto.Home => true,
            _ => throw new ArgumentOutOfRangeException(
                paramName: $"Unknown {nameof(TeamAdvantageDto)} value: {teamAdvantage}"
            )
        };
    }

    /// <summary>
    /// Each counting style maps to the TimeoutsStyle member of the same name, so Half, Period and
    /// Unlimited pass through unchanged.
    /// </summary>
    public static TimeoutsStyle Translate(TimeoutCountingStyleDto value)
    {
        return value switch
        {
            TimeoutCountingStyleDto.Half => TimeoutsStyle.Half,
            TimeoutCountingStyleDto.Period => TimeoutsStyle.Period,
            TimeoutCountingStyleDto.Unlimited => TimeoutsStyle.Unlimited,
            _ => throw new ArgumentOutOfRangeException(
                paramName: $"Unknown {nameof(TimeoutCountingStyleDto)} value: {value}")
        };
    }

    /// <summary>
    /// A missing subtype becomes ActionSubType.Unspecified instead of throwing. Several members are
    /// renamed, for example FreeThrowShooter becomes FreeThrow and GoalTendingOrBasketInterference
    /// becomes GoalOrInterference.
    /// </summary>
    public static ActionSubType Translate(HeadCoachChallengeSubTypeDto? dto)
    {
        // An undefined value throws with the argument name and the offending value attached, and
        // with no custom message.
        return dto switch
        {
            null => ActionSubType.Unspecified,
            HeadCoachChallengeSubTypeDto.FreeThrowShooter => ActionSubType.FreeThrow,
            HeadCoachChallengeSubTypeDto.GameOrShotClock => ActionSubType.GameOrShotClock,
            HeadCoachChallengeSubTypeDto.TwoPoints => ActionSubType.TwoPoints,
            HeadCoachChallengeSubTypeDto.ThreePoints => ActionSubType.ThreePoints,
            HeadCoachChallengeSubTypeDto.OutOfBounds => ActionSubType.OutOfBounds,
            HeadCoachChallengeSubTypeDto.Foul => ActionSubType.Foul,
            HeadCoachChallengeSubTypeDto.GoalTendingOrBasketInterference => ActionSubType.GoalOrInterference,
            HeadCoachChallengeSubTypeDto.InvolvementInActOfViolence => ActionSubType.Violence,
            HeadCoachChallengeSubTypeDto.Possession => ActionSubType.Possession,
            HeadCoachChallengeSubTypeDto.BackcourtViolation => ActionSubType.BackcourtViolation,
            _ => throw new ArgumentOutOfRangeException(nameof(dto), dto, message: null)
        };
    }

    /// <summary>
    /// NotSpecified maps to null rather than throwing; values outside the declared members throw
    /// ArgumentOutOfRangeException, with the message text passed as the parameter name.
    /// </summary>
    public static PlayerEnrollmentYear? Translate(PlayerYear value)
    {
        // The switch uses the PlayerYear alias, but the exception text names the PlayerYearDto
        // type it aliases.
        return value switch
        {
            PlayerYear.NotSpecified => null,
            PlayerYear.Freshman => PlayerEnrollmentYear.Freshman,
            PlayerYear.Sophomore => PlayerEnrollmentYear.Sophomore,
            PlayerYear.Junior => PlayerEnrollmentYear.Junior,
            PlayerYear.Senior => PlayerEnrollmentYear.Senior,
            _ => throw new ArgumentOutOfRangeException(
                paramName: $"Unknown {nameof(PlayerYearDto)} value: {value}"
            )
        };
    }
}
