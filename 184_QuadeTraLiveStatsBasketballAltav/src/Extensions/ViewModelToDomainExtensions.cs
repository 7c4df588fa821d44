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

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions
{
    public static class ViewModelToDomainExtensions
    {
        public static Player ToDomain(this PlayerViewModel viewModel)
        {
            // Arguments are positional, so the order must match the Player constructor exactly.
            // Several neighbours are strings, and swapping any of them still compiles.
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
            TeamMemberType type;
            switch (viewModel.Type)
            {
                case TeamMemberTypeDto.Coach:
                    type = TeamMemberType.Coach;
                    break;

                // Only Coach and All are accepted. Every other member role fails the whole
                // translation instead of being stored with a guessed type.
                case TeamMemberTypeDto.All:
                    type = TeamMemberType.All;
                    break;

                default:
                    // Type is nullable here, so a missing role ends up in this branch too and the
                    // message reports it as "empty" rather than throwing on the null.
                    throw new NotSupportedException($"Not empty team member with role [{viewModel.Type?.ToString() ?? "empty"}] is not supported");
            }

            // The first argument is always 0 for a new member. The view model carries no value for
            // it, so every translated member starts with the same number.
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

        public static Official Translate(this OfficialViewModel viewModel)
        {
            OfficialType type;
            switch (viewModel.OfficialType)
            {
                case OfficialTypeDto.Referee:
                    type = OfficialType.Referee;
                    break;

                case OfficialTypeDto.OtherOfficial:
                    type = OfficialType.OtherOfficial;
                    break;

                case OfficialTypeDto.ScoringAssistant:
                    type = OfficialType.ScoringAssistant;
                    break;

                case OfficialTypeDto.PlayerStatistician:
                    type = OfficialType.PlayerStatistician;
                    break;

                case OfficialTypeDto.TeamTechnicalRepresentative:
                    type = OfficialType.TeamTechnicalRepresentative;
                    break;

                // The DTO and domain names differ for this role and the next one (Medic to
                // Medical, Operations to TeamOperations). Renaming either enum must keep these
                // pairs aligned.
                case OfficialTypeDto.TeamMedicRepresentative:
                    type = OfficialType.TeamMedical;
                    break;

                case OfficialTypeDto.TeamOperationsRepresentative:
                    type = OfficialType.TeamOperations;
                    break;

                default:
                    // OfficialType is nullable, and a null role lands here as "empty". An unlisted
                    // role throws, so one bad official rejects the whole list being translated.
                    throw new NotSupportedException($"Not empty official with role [{viewModel.OfficialType?.ToString() ?? "empty"}] is not supported");
            }

            // The first argument is always 0, as with team members.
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

        /// <summary>
        /// All durations arrive as milliseconds; for example, a period length of 600000 becomes a
        /// 10-minute TimeSpan.
        /// </summary>
        public static GameRulesInfo ToDomain(this GameRulesViewModel viewModel)
        {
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

        public static OperatingModeInfo ToDomain(this OperatingModeViewModel viewModel)
        {
            return new OperatingModeInfo(viewModel.IsBackupComputer, viewModel.IsCapturingBackupLog);
        }

        /// <summary>
        /// A null position maps to null, so actions without a court location pass through. Area and
        /// ScoringPoints are still checked strictly and throw on unknown values.
        /// </summary>
        public static CourtLocationInfo ToDomain(this ActionPositionViewModel viewModel)
        {
            return viewModel == null ? null : new CourtLocationInfo(viewModel.X, viewModel.Y, viewModel.Area.ToDomain(), viewModel.ScoringPoints.ToDomain());
        }

        /// <summary>
        /// Unknown counting styles throw rather than fall back to a default. A style added to the
        /// DTO enum must also be added here.
        /// </summary>
        private static TimeoutCountingStyle ToDomain(this TimeoutCountingStyleDto dto)
        {
            switch (dto)
            {
                case TimeoutCountingStyleDto.NewTimeoutCounted:
                    return TimeoutCountingStyle.NewTimeoutCounted;
                case TimeoutCountingStyleDto.OriginalTimeoutsCarryForward:
                    return TimeoutCountingStyle.OriginalTimeoutsCarryForward;
                default:
                    throw new NotSupportedException($"Unexpected timeout counting style type encoutered: {dto}.");
            }
        }

        /// <summary>
        /// Full maps to the plain Timeout subtype. Short, Commercial and Officials each map to
        /// their own subtype, and any other value throws.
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
        /// This is a one-to-one mapping of all fourteen areas. Adding an area to either enum needs
        /// a matching case, or locations in that area will throw.
        /// </summary>
        private static CourtArea ToDomain(this CourtAreaDto dto)
        {
            switch (dto)
            {
                case CourtAreaDto.LeftCorner:
                    return CourtArea.LeftCorner;
                case CourtAreaDto.LeftCornerLowerWing:
                    return CourtArea.LeftCornerLowerWing;
                case CourtAreaDto.LeftLowerWing:
                    return CourtArea.LeftLowerWing;
                case CourtAreaDto.LeftSlot:
                    return CourtArea.LeftSlot;
                case CourtAreaDto.LeftUpperWing:
                    return CourtArea.LeftUpperWing;
                case CourtAreaDto.LeftCornerUpperWing:
                    return CourtArea.LeftCornerUpperWing;
                case CourtAreaDto.InsideArea:
                    return CourtArea.InsideArea;
                case CourtAreaDto.TopOfKey:
                    return CourtArea.TopOfKey;
                case CourtAreaDto.RightCornerUpperWing:
                    return CourtArea.RightCornerUpperWing;
                case CourtAreaDto.RightUpperWing:
                    return CourtArea.RightUpperWing;
                case CourtAreaDto.RightSlot:
                    return CourtArea.RightSlot;
                case CourtAreaDto.RightLowerWing:
                    return CourtArea.RightLowerWing;
                case CourtAreaDto.RightCornerLowerWing:
                    return CourtArea.RightCornerLowerWing;
                case CourtAreaDto.RightCorner:
                    return CourtArea.RightCorner;
                default:
                    throw new NotSupportedException($"Unexpected court area type encoutered: {dto}.");
            }
        }

        /// <summary>
        /// Only two- and three-point values are accepted, so any other DTO value for a shot
        /// location throws.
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
        /// The domain type is fully qualified here to keep it apart from a type with the same name
        /// in the other imported namespaces.
        /// </summary>
        public static Domain.Events.GameActionRelativePosition ToDomain(this GameActionRelativePositionDto dto)
        {
            return new Domain.Events.GameActionRelativePosition(dto.GameActionId, dto.Order);
        }
    }
}
