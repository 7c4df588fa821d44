/*
 * Maps domain DTO enums and records onto live-stream contract values. Each enum switch has a case
 * for every known member and throws ArgumentOutOfRangeException for any other value, so adding a
 * DTO member requires a matching case here. "Not specified" inputs become null, Unspecified or
 * Undefined instead of throwing. The results feed the contracts: for example, a null year leads
 * Player.SetPlayerEnrollmentYear to drop Details, and a null home flag is omitted from Detail.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using LsCourtType = QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts.CourtType;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream;

public static class ModelTranslator
{
    /// <summary>
    /// Unknown gives null, Home gives true and Away gives false, matching the nullable
    /// IsHomeCompetitor on Detail.
    /// </summary>
    public static bool? IsHomeCompetitor(TeamAdvantageDto teamAdvantage)
    {
        switch (teamAdvantage)
        {
            case TeamAdvantageDto.Unknown:
                return null;
            case TeamAdvantageDto.Home:
                return true;
            case TeamAdvantageDto.Away:
                return false;
            default:
                throw new ArgumentOutOfRangeException($"Unknown {nameof(TeamAdvantageDto)} value: {teamAdvantage}");
        }
    }

    /// <summary>
    /// NotSpecified gives null rather than throwing, and the four year values map one to one.
    /// </summary>
    public static PlayerEnrollmentYear? Translate(PlayerYearDto value)
    {
        switch (value)
        {
            case PlayerYearDto.NotSpecified:
                return null;

            case PlayerYearDto.Freshman:
                return PlayerEnrollmentYear.Freshman;

            case PlayerYearDto.Sophomore:
                return PlayerEnrollmentYear.Sophomore;

            case PlayerYearDto.Junior:
                return PlayerEnrollmentYear.Junior;

            case PlayerYearDto.Senior:
                return PlayerEnrollmentYear.Senior;

            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }

    /// <summary>
    /// Half, Period and Unlimited map by name; any other value throws with the value quoted in the
    /// message.
    /// </summary>
    public static TimeoutCountingStyle Translate(TimeoutCountingStyleDto value)
    {
        TimeoutCountingStyle timeoutCountingStyle;

        switch (value)
        {
            case TimeoutCountingStyleDto.Half:
                timeoutCountingStyle = TimeoutCountingStyle.Half;
                break;

            case TimeoutCountingStyleDto.Period:
                timeoutCountingStyle = TimeoutCountingStyle.Period;
                break;

            case TimeoutCountingStyleDto.Unlimited:
                timeoutCountingStyle = TimeoutCountingStyle.Unlimited;
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected Timeouts Counting Style encountered: {value}.");
        }

        return timeoutCountingStyle;
    }

    /// <summary>
    /// Only the operator and caller roles are supported; anything else throws.
    /// </summary>
    public static StatisticianType Translate(StatisticianRoleDto value)
    {
        StatisticianType statisticianRole;

        switch (value)
        {
            case StatisticianRoleDto.Opertator:
                statisticianRole = StatisticianType.Operator;
                break;

            case StatisticianRoleDto.Caller:
                statisticianRole = StatisticianType.Caller;
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected Statistician Role encountered: {value}.");
        }

        return statisticianRole;
    }

    /// <summary>
    /// A null member gives null. Both ids come from the member's Id, and Name and Surname become
    /// FirstName and FamilyName.
    /// </summary>
    public static PersonInfo? Translate(TeamMemberInfoDtoV2? teamMemberInfo)
    {
        return teamMemberInfo != null ? new PersonInfo
        {
            LiveStatsId = teamMemberInfo.Id.LiveStatsId,
            PersonId = (int?)teamMemberInfo.Id.StatsEngineId,
            FirstName = teamMemberInfo.Name,
            FamilyName = teamMemberInfo.Surname
        } : null;
    }

    public static YesNoEnum Translate(bool? value)
    {
        // Null gives Undefined, true gives Yes and false gives No.
        return value == null ? YesNoEnum.Undefined : value.Value ? YesNoEnum.Yes : YesNoEnum.No;
    }

    /// <summary>
    /// A missing court type is sent as Unspecified rather than throwing; FibaDefault is sent as
    /// Fiba.
    /// </summary>
    public static LsCourtType Translate(CourtTypeDto? courtTypeDto)
    {
        if (courtTypeDto == null)
        {
            return LsCourtType.Unspecified;
        }

        // The extended three-point-line Altavan court maps to AltavanNew and the default Altavan
        // court to AltavanOld; any other value throws.
        return courtTypeDto.Value switch
        {
            CourtTypeDto.FibaDefault => LsCourtType.Fiba,
            CourtTypeDto.Altavan3PtLineExtended => LsCourtType.AltavanNew,
            CourtTypeDto.AltavanDefault => LsCourtType.AltavanOld,
            _ => throw new ArgumentOutOfRangeException(nameof(courtTypeDto), courtTypeDto, null)
        };
    }
}
