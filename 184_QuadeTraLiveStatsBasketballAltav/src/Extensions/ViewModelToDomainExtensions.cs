/*
 * Converts hub view models and data-contract DTOs from game setup and action logging into domain
 * objects: players, team members, officials, team and game info, game rules, operating mode, court
 * locations and relative action positions. Each method is a static extension with no shared state,
 * so the overload is chosen by the receiver's type and calls can happen in any order. Enum-valued
 * fields are translated by switch statements that throw NotSupportedException for any value
 * without a case. The private enum helpers are reached only through the game rules and court
 * location conversions.
 */
using System;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GeneralGameInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OfficialsInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OperatingMode;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using TimeOutSubtype = QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype;
using OfficialType = QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup.OfficialType;
using TeamMemberType = QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup.TeamMemberType;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions
{
    public static class ViewModelToDomainExtensions
    {
        /// <summary>
        /// Copies the view model into the Player constructor field by field. Gender becomes its
        /// ToString text upper-cased, so a value printing as "Male" becomes "MALE". Dob is
        /// formatted with the invariant culture, so 5 March 1990 becomes "1990-03-05" whatever the
        /// server culture. A null Gender or Dob passes on as null.
        /// </summary>
        public static Player ToDomain(this PlayerViewModel viewModel)
        {
            return new Player(
                viewModel.PlayingNumber,
                viewModel.Name,
                viewModel.Surname,
                viewModel.InternationalName,
                viewModel.InternationalSurname,
                viewModel.PersonId,
                viewModel.ExternalId,
                viewModel.Position,
                viewModel.ShirtNumber,
                viewModel.IsCaptain,
                viewModel.IsActive,
                viewModel.Height,
                viewModel.Classification,
                viewModel.Gender?.ToString().ToUpper(),
                viewModel.TvName,
                viewModel.Dob?.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo),
                viewModel.Nickname,
                viewModel.NationalityCodeIoc,
                viewModel.NamePronunciation,
                viewModel.ScoreboardName,
                viewModel.NationalityCode,
                viewModel.Nationality);
        }

        public static TeamMember Translate(this TeamMemberViewModel viewModel)
        {
            // Only Coach and AssistantCoach have a domain counterpart. Any other role throws
            // before the TeamMember is built, and a null role also throws with "empty" shown in
            // the message.
            TeamMemberType type;
            switch (viewModel.Type)
            {
                case TeamMemberTypeDto.Coach:
                    type = TeamMemberType.Coach;
                    break;

                case TeamMemberTypeDto.AssistantCoach:
                    type = TeamMemberType.AssistantCoach;
                    break;

                default:
                    throw new NotSupportedException($"Not empty team member with role [{viewModel.Type?.ToString() ?? "empty"}] is not supported");
            }

            return new TeamMember(
                0,
                viewModel.PersonId,
                viewModel.ExternalId,
                type, 
                viewModel.Name,
                viewModel.Surname,
                viewModel.InternationalName,
                viewModel.InternationalSurname,
                viewModel.TvName,
                viewModel.Nickname,
                viewModel.Country,
                viewModel.NamePronunciation,
                viewModel.IsActive
            );
        }

        /// <summary>
        /// Follows the same pattern as the team member translation: the role is resolved first, and
        /// an unmapped or null role throws before any Official is constructed.
        /// </summary>
        public static Official Translate(this OfficialViewModel viewModel)
        {
            OfficialType type;
            // The seven official roles map one to one by name. Adding a role to OfficialTypeDto
            // without a case here makes officials with that role fail to convert.
            switch (viewModel.OfficialType)
            {
                case OfficialTypeDto.Referee:
                    type = OfficialType.Referee;
                    break;

                case OfficialTypeDto.Umpire:
                    type = OfficialType.Umpire;
                    break;

                case OfficialTypeDto.Commissioner:
                    type = OfficialType.Commissioner;
                    break;

                case OfficialTypeDto.Scorekeeper:
                    type = OfficialType.Scorekeeper;
                    break;

                case OfficialTypeDto.AsstScorekeeper:
                    type = OfficialType.AsstScorekeeper;
                    break;

                case OfficialTypeDto.Timekeeper:
                    type = OfficialType.Timekeeper;
                    break;

                case OfficialTypeDto.Operator24:
                    type = OfficialType.Operator24;
                    break;

                default:
                    throw new NotSupportedException($"Not empty official with role [{viewModel.OfficialType?.ToString() ?? "empty"}] is not supported");
            }

            return new Official(
                0,
                viewModel.PersonId,
                viewModel.ExternalId,
                viewModel.ShirtNumber,
                viewModel.Name,
                viewModel.Surname,
                viewModel.InternationalName,
                viewModel.InternationalSurname,
                viewModel.TvName,
                viewModel.Nickname,
                viewModel.Country,
                viewModel.NamePronunciation,
                type,
                viewModel.IsActive);
        }

        /// <summary>
        /// A plain field-for-field copy with no defaults or validation, so null strings from the
        /// view model reach TeamGeneralInfo unchanged.
        /// </summary>
        public static TeamGeneralInfo ToDomain(this GeneralTeamViewModel viewModel)
        {
            return new TeamGeneralInfo(
                viewModel.Name,
                viewModel.ShortName,
                viewModel.LongCode,
                viewModel.ShortCode,
                viewModel.DwhTeamId,
                viewModel.PrimaryColor,
                viewModel.SecondaryColor,
                viewModel.NameInternational,
                viewModel.ShortNameInternational,
                viewModel.CodeInternational,
                viewModel.Website);
        }

        /// <summary>
        /// Number and SpectatorsCount are nullable in the view model but not in the domain. A
        /// missing value becomes 0, so an empty spectators field yields SpectatorsCount 0.
        /// </summary>
        public static GeneralGameInfo ToDomain(this GeneralGameInfoViewModel viewModel)
        {
            return new GeneralGameInfo(
                viewModel.Number ?? 0,
                viewModel.CompetitionName,
                viewModel.ScheduledOn,
                viewModel.Country,
                viewModel.City,
                viewModel.Venue,
                viewModel.Court,
                viewModel.SpectatorsCount ?? 0,
                viewModel.VenueNameInternational,
                viewModel.CompetitionNameInternational,
                viewModel.ExternalId,
                viewModel.LeagueAbbrev,
                viewModel.MatchId);
        }

        public static GameRulesInfo ToDomain(this GameRulesViewModel viewModel)
        {
            // Rule durations arrive as millisecond counts and are turned into TimeSpan. For
            // example, a PeriodLengthInMilliseconds of 600000 becomes a 10-minute period, and
            // 24000 for the shot clock becomes 24 seconds.
            return new GameRulesInfo(
                viewModel.NumberOfPeriods,
                TimeSpan.FromMilliseconds(viewModel.PeriodLengthInMilliseconds),
                TimeSpan.FromMilliseconds(viewModel.OverTimePeriodLengthInMilliseconds),
                TimeSpan.FromMilliseconds(viewModel.BreakPeriodLengthInMilliseconds),
                TimeSpan.FromMilliseconds(viewModel.BreakHalfLengthInMilliseconds),
                TimeSpan.FromMilliseconds(viewModel.ShotClockLengthInMilliseconds),
                viewModel.FoulsPerPlayerPerGame,
                viewModel.FoulsPerTeamBeforeBonus,
                viewModel.FoulsTechnical,
                viewModel.EfficiencyFormula,
                viewModel.TimeoutCountingStyle.ToDomain(),
                viewModel.MaxTimeoutsCountPeriod1,
                viewModel.MaxTimeoutsCountPeriod2,
                viewModel.MaxTimeoutsCountPeriod3,
                viewModel.MaxTimeoutsCountPeriod4,
                viewModel.MaxTimeoutsCountHalf1,
                viewModel.MaxTimeoutsCountHalf2,
                viewModel.MaxTimeoutsCountOvertime,
                viewModel.AvailableTimeoutTypes.Select(ToDomain)
            );
        }

        /// <summary>
        /// Carries over the two backup flags unchanged.
        /// </summary>
        public static OperatingModeInfo ToDomain(this OperatingModeViewModel viewModel)
        {
            return new OperatingModeInfo(viewModel.IsBackupComputer, viewModel.IsCapturingBackupLog);
        }

        /// <summary>
        /// This is the only mapper here that tolerates a null input: it returns null instead of
        /// throwing, so actions without a position stay position-less. A non-null position still
        /// throws if its Area or ScoringPoints has no domain case.
        /// </summary>
        public static CourtLocationInfo ToDomain(this ActionPositionViewModel viewModel)
        {
            return viewModel == null ? null : new CourtLocationInfo(viewModel.X, viewModel.Y, viewModel.Area.ToDomain(), viewModel.ScoringPoints.ToDomain());
        }

        /// <summary>
        /// Decides whether timeout limits are tracked per half or per period. Any other DTO value
        /// throws.
        /// </summary>
        private static TimeoutCountingStyle ToDomain(this TimeoutCountingStyleDto dto)
        {
            switch (dto)
            {
                case TimeoutCountingStyleDto.Half:
                    return TimeoutCountingStyle.Half;
                case TimeoutCountingStyleDto.Period:
                    return TimeoutCountingStyle.Period;
                default:
                    throw new NotSupportedException($"Unexpected timeout counting style type encoutered: {dto}.");
            }
        }

        /// <summary>
        /// Maps the four timeout kinds a game may allow by name. A subtype outside these four
        /// throws NotSupportedException, and through the lazy Select in the rules conversion this
        /// makes the rules unusable.
        /// </summary>
        private static ActionSubtype ToDomain(this TimeOutSubtype viewModelType)
        {
            switch (viewModelType)
            {
                case TimeOutSubtype.Full:
                    return ActionSubtype.Full;
                case TimeOutSubtype.Short:
                    return ActionSubtype.Short;
                case TimeOutSubtype.Commercial:
                    return ActionSubtype.Commercial;
                case TimeOutSubtype.Officials:
                    return ActionSubtype.Officials;
                default:
                    throw new NotSupportedException($"Unexpected time out type encoutered: {viewModelType}.");
            }
        }

        /// <summary>
        /// This is a one-to-one mapping of the thirteen defined areas. Adding an area to either enum needs
        /// a matching case, or locations in that area will throw.
        /// </summary>
        private static CourtArea ToDomain(this CourtAreaDto dto)
        {
            switch (dto)
            {
                case CourtAreaDto.UnderBasket:
                    return CourtArea.UnderBasket;
                case CourtAreaDto.InThePaint:
                    return CourtArea.InThePaint;
                case CourtAreaDto.InsideRightWing:
                    return CourtArea.InsideRightWing;
                case CourtAreaDto.InsideRight:
                    return CourtArea.InsideRight;
                case CourtAreaDto.InsideCenter:
                    return CourtArea.InsideCenter;
                case CourtAreaDto.InsideLeft:
                    return CourtArea.InsideLeft;
                case CourtAreaDto.InsideLeftWing:
                    return CourtArea.InsideLeftWing;
                case CourtAreaDto.OutsideRightWing:
                    return CourtArea.OutsideRightWing;
                case CourtAreaDto.OutsideRight:
                    return CourtArea.OutsideRight;
                case CourtAreaDto.OutsideCenter:
                    return CourtArea.OutsideCenter;
                case CourtAreaDto.OutsideLeft:
                    return CourtArea.OutsideLeft;
                case CourtAreaDto.OutsideLeftWing:
                    return CourtArea.OutsideLeftWing;
                case CourtAreaDto.BackCourt:
                    return CourtArea.BackCourt;
                default:
                    throw new NotSupportedException($"Unexpected court area type encoutered: {dto}.");
            }
        }

        /// <summary>
        /// Only Two and Three are recognised, so any other value aborts the whole CourtLocationInfo
        /// conversion.
        /// </summary>
        private static ScoringPoints ToDomain(this ScoringPointsDto dto)
        {
            switch (dto)
            {
                case ScoringPointsDto.Two:
                    return ScoringPoints.Two;
                case ScoringPointsDto.Three:
                    return ScoringPoints.Three;
                default:
                    throw new NotSupportedException($"Unexpected scoring points type encoutered: {dto}.");
            }
        }

        /// <summary>
        /// The dto is not null-checked, so a null receiver throws NullReferenceException when
        /// GameActionId is read. The order is converted with ConvertTo&lt;RelativeOrder&gt;, and
        /// the fully qualified return type fixes which namespace's GameActionRelativePosition is
        /// built.
        /// </summary>
        public static Domain.Events.GameActionRelativePosition ToDomain(this GameActionRelativePositionDto dto)
        {
            return new Domain.Events.GameActionRelativePosition(dto.GameActionId, dto.Order.ConvertTo<RelativeOrder>());
        }
    }
}
