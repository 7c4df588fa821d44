/*
 * Converts between the transport objects carried in events and setup commands and the domain
 * model, in both directions, by passing each property into the target's constructor by position.
 * Where a method checks for null it returns null for null input; the other object conversions read
 * properties directly and do not guard against null. Setup-command conversions turn IsActive into
 * a deleted flag by negation and map setup enums through switches that throw
 * ArgumentOutOfRangeException for any unlisted value. Team member ids from setup can be replaced
 * through a caller-supplied id generator.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Clock;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions
{
    /// <summary>
    /// Direct translations from DTO to Domain objects
    /// </summary>
    internal static class DtoExtensions
    {
        /// <summary>
        /// Builds a domain Player from its event DTO, copying all 22 values by position; the sixth
        /// and seventh positions take the DTO's ExternalId and DwhExternalId, the slots ToDto fills
        /// from the player's PersonId and ExternalId.
        /// </summary>
        public static Player Translate(this PlayerInfo item)
        {
            return new Player(item.PlayerId,
                              item.Name,
                              item.Surname,
                              item.InternationalName,
                              item.InternationalSurname,
                              item.ExternalId,
                              item.DwhExternalId,
                              item.Position,
                              item.ShirtNumber,
                              item.IsCaptain,
                              item.IsActive,
                              item.Height,
                              item.Classification,
                              item.Gender,
                              item.TvName,
                              item.Dob,
                              item.Nickname,
                              item.NationalityCode,
                              item.NationalityCodeIoc,
                              item.Nationality,
                              item.NamePronunciation,
                              item.ScoreboardName);
        }

        /// <summary>
        /// Builds a domain Player from a setup command's player; it is not an extension method, so
        /// callers pass the player as an argument. The setup PersonId and ExternalId fill the same
        /// two id positions that the DTO path fills with ExternalId and DwhExternalId, and IsActive
        /// is copied as is rather than negated.
        /// </summary>
        public static Player Translate(Commands.GameSetup.Player item)
        {
            return new Player(item.Id,
                              item.Name,
                              item.Surname,
                              item.InternationalName,
                              item.InternationalSurname,
                              item.PersonId,
                              item.ExternalId,
                              item.Position,
                              item.ShirtNumber,
                              item.IsCaptain,
                              item.IsActive,
                              item.Height,
                              item.Classification,
                              item.Gender,
                              item.TvName,
                              item.Dob,
                              item.Nickname,
                              item.NationalityCode,
                              item.NationalityCodeIoc,
                              item.Nationality,
                              item.NamePronunciation,
                              item.ScoreboardName);
        }

        /// <summary>
        /// Reverse of the DTO Translate: the player's PersonId and ExternalId go into the sixth and
        /// seventh positions, so a DTO round trip keeps each identifier in its slot.
        /// </summary>
        public static PlayerInfo ToDto(this Domain.Player entity)
        {
            return new PlayerInfo(entity.Id,
                                  entity.Name,
                                  entity.Surname,
                                  entity.InternationalName,
                                  entity.InternationalSurname,
                                  entity.PersonId,
                                  entity.ExternalId,
                                  entity.Position,
                                  entity.ShirtNumber,
                                  entity.IsCaptain,
                                  entity.IsActive,
                                  entity.Height,
                                  entity.Classification,
                                  entity.Gender,
                                  entity.TvName,
                                  entity.Dob,
                                  entity.Nickname,
                                  entity.NationalityCode,
                                  entity.NationalityCodeIoc,
                                  entity.Nationality,
                                  entity.NamePronunciation,
                                  entity.ScoreboardName);
        }

        /// <summary>
        /// Keeps the DTO's own Id; the private overload does the copying and takes the id
        /// separately.
        /// </summary>
        public static TeamMember Translate(this TeamMemberInfo dto) => Translate(dto, dto.Id);

        /// <summary>
        /// Copies the DTO into a domain TeamMember with the given id in place of dto.Id; the
        /// IsDeleted flag passes through unchanged.
        /// </summary>
        private static TeamMember Translate(TeamMemberInfo dto, int id)
        {
            return new TeamMember(id,
                                  dto.Name,
                                  dto.Surname,
                                  dto.InternationalName,
                                  dto.InternationalSurname,
                                  dto.ExternalId,
                                  dto.DwhExternalId,
                                  dto.Type,
                                  dto.TvName,
                                  dto.Nickname,
                                  dto.Country,
                                  dto.NamePronunciation,
                                  dto.IsDeleted);
        }

        /// <summary>
        /// TeamMemberInfo's constructor takes the member type second, right after the id, unlike
        /// TeamMember's, where the type follows the identifiers.
        /// </summary>
        public static TeamMemberInfo Translate(this TeamMember entity)
        {
            return new TeamMemberInfo(entity.Id,
                                      entity.MemberType,
                                      entity.Name,
                                      entity.Surname,
                                      entity.InternationalName,
                                      entity.InternationalSurname,
                                      entity.PersonId,
                                      entity.ExternalId,
                                      entity.NationalityCodeIoc,
                                      entity.TvName,
                                      entity.Nickname,
                                      entity.NamePronunciation,
                                      entity.IsDeleted);
        }

        /// <summary>
        /// Lets the caller derive the domain id from the setup id: idGenerator receives member.Id
        /// and its result becomes the new id, so a generator adding 1000 turns setup id 7 into
        /// 1007.
        /// </summary>
        public static TeamMember Translate(this Commands.GameSetup.TeamMember member, Func<int, int> idGenerator)
            => Translate(member, idGenerator.Invoke(member.Id));

        /// <summary>
        /// Uses id instead of member.Id. The member type goes through the enum Translate, which
        /// throws for anything but Coach or AssistantCoach, and the last argument is the negation
        /// of IsActive, so an inactive setup member becomes a deleted domain member.
        /// </summary>
        public static TeamMember Translate(this Commands.GameSetup.TeamMember member, int id)
        {
            return new TeamMember(id,
                                  member.Name,
                                  member.Surname,
                                  member.InternationalName,
                                  member.InternationalSurname,
                                  member.PersonId,
                                  member.ExternalId,
                                  member.Type.Translate(),
                                  member.TvName,
                                  member.Nickname,
                                  member.NationalityCodeIoc,
                                  member.NamePronunciation,
                                  !member.IsActive);
        }

        /// <summary>
        /// Only Coach and AssistantCoach have domain counterparts; any other value throws
        /// ArgumentOutOfRangeException carrying that value.
        /// </summary>
        public static TeamMemberType Translate(this Commands.GameSetup.TeamMemberType memberType)
        {
            switch (memberType)
            {
                case Commands.GameSetup.TeamMemberType.Coach:
                    return TeamMemberType.Coach;
                case Commands.GameSetup.TeamMemberType.AssistantCoach:
                    return TeamMemberType.AssistantCoach;
                default:
                    throw new ArgumentOutOfRangeException(nameof(memberType), memberType, null);
            }
        }

        /// <summary>
        /// Maps each of the seven setup official types to the domain value of the same name; any
        /// value outside these seven throws ArgumentOutOfRangeException with the value attached.
        /// </summary>
        public static OfficialType Translate(this Commands.GameSetup.OfficialType officialType)
        {
            switch (officialType)
            {
                case Commands.GameSetup.OfficialType.Referee:
                    return OfficialType.Referee;
                case Commands.GameSetup.OfficialType.Umpire:
                    return OfficialType.Umpire;
                case Commands.GameSetup.OfficialType.Commissioner:
                    return OfficialType.Commissioner;
                case Commands.GameSetup.OfficialType.Scorekeeper:
                    return OfficialType.Scorekeeper;
                case Commands.GameSetup.OfficialType.AsstScorekeeper:
                    return OfficialType.AsstScorekeeper;
                case Commands.GameSetup.OfficialType.Timekeeper:
                    return OfficialType.Timekeeper;
                case Commands.GameSetup.OfficialType.Operator24:
                    return OfficialType.Operator24;
                default:
                    throw new ArgumentOutOfRangeException(nameof(officialType), officialType, null);
            }
        }

        /// <summary>
        /// Builds a domain Official from setup data; like the setup Player overload it is not an
        /// extension method. The official type goes through the switch above, so an unlisted type
        /// throws, and the deleted flag is the negation of IsActive.
        /// </summary>
        public static Official Translate(Commands.GameSetup.Official official)
        {
            return new Official(official.Id,
                                official.Name,
                                official.Surname,
                                official.InternationalName,
                                official.InternationalSurname,
                                official.PersonId,
                                official.ExternalId,
                                official.OfficialType.Translate(),
                                official.ShirtNumber,
                                official.TvName,
                                official.Nickname,
                                official.NationalityCodeIoc,
                                official.NamePronunciation,
                                !official.IsActive);
        }

        /// <summary>
        /// Maps a domain Official to its event DTO: PersonId lands in OfficialInfo's externalId and
        /// ExternalId in its dwhExternalId, and IsDeleted is copied as is.
        /// </summary>
        public static OfficialInfo Translate(this Official entity)
        {
            return new OfficialInfo(entity.Id,
                                    entity.Name,
                                    entity.Surname,
                                    entity.InternationalName,
                                    entity.InternationalSurname,
                                    entity.PersonId,
                                    entity.ExternalId,
                                    entity.OfficialType,
                                    entity.ShirtNumber,
                                    entity.TvName,
                                    entity.Nickname,
                                    entity.NationalityCodeIoc,
                                    entity.NamePronunciation,
                                    entity.IsDeleted);
        }

        /// <summary>
        /// Inverse of the previous method: OfficialInfo's ExternalId and DwhExternalId go back into
        /// the sixth and seventh constructor positions, the same ones the setup overload fills with
        /// PersonId and ExternalId.
        /// </summary>
        public static Official Translate(this OfficialInfo entity)
        {
            return new Official(entity.Id,
                                entity.Name,
                                entity.Surname,
                                entity.InternationalName,
                                entity.InternationalSurname,
                                entity.ExternalId,
                                entity.DwhExternalId,
                                entity.OfficialType,
                                entity.ShirtNumber,
                                entity.TvName,
                                entity.Nickname,
                                entity.NationalityCodeIoc,
                                entity.NamePronunciation,
                                entity.IsDeleted);
        }

        /// <summary>
        /// Returns null for a null info instead of throwing, so an absent statistician stays
        /// absent.
        /// </summary>
        public static Domain.Statistician ToDomain(this StatisticianInfo info)
        {
            if (info != null)
            {
                return new Statistician(info.Id, info.Role, info.Name, info.Surname);
            }

            return null;
        }

        public static StatisticianInfo ToDto(this Domain.Statistician @object)
        {
            if (@object != null)
            {
                return new StatisticianInfo(@object.Id, @object.Role, @object.Name, @object.Surname);
            }

            return null;
        }

        /// <summary>
        /// Same mapping as ToDto but without the null check, so the statistician must not be null;
        /// reading domain.Id on null throws NullReferenceException.
        /// </summary>
        public static StatisticianInfo Translate(this Domain.Statistician domain)
        {
            return new StatisticianInfo(domain.Id, domain.Role, domain.Name, domain.Surname);
        }

        /// <summary>
        /// A null DTO maps to null; otherwise all 13 values are copied by position into
        /// GeneralGameDetails.
        /// </summary>
        public static Domain.GeneralGameDetails Translate(this GeneralGameInfo dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new Domain.GeneralGameDetails(dto.Number,
                                                 dto.CompetitionName,
                                                 dto.ScheduledOn,
                                                 dto.Country,
                                                 dto.City,
                                                 dto.Venue,
                                                 dto.Court,
                                                 dto.SpectatorsCount,
                                                 dto.VenueNameInternational,
                                                 dto.CompetitionNameInternational,
                                                 dto.ExternalId,
                                                 dto.LeagueAbbreviation,
                                                 dto.MatchId);
        }

        /// <summary>
        /// Reverse mapping; the domain ScheduledOnUtc becomes the DTO's ScheduledOn, and null again
        /// maps to null.
        /// </summary>
        public static GeneralGameInfo Translate(this Domain.GeneralGameDetails value)
        {
            if (value == null)
            {
                return null;
            }

            return new GeneralGameInfo(value.Number,
                                       value.CompetitionName,
                                       value.ScheduledOnUtc,
                                       value.Country,
                                       value.City,
                                       value.Venue,
                                       value.Court,
                                       value.SpectatorsCount,
                                       value.VenueNameInternational,
                                       value.CompetitionNameInternational,
                                       value.ExternalId,
                                       value.LeagueAbbreviation,
                                       value.MatchId);
        }

        /// <summary>
        /// A null DTO gives null; otherwise the rules pass positionally into GameRules, including
        /// the timeout types the DTO already defaulted when none were given.
        /// </summary>
        public static Domain.GameRules ToDomain(this GameRulesInfo dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new Domain.GameRules(dto.NumberOfPeriods,
                                        dto.PeriodLength,
                                        dto.OverTimePeriodLength,
                                        dto.BreakPeriodLength,
                                        dto.BreakHalfLength,
                                        dto.ShotClockLength,
                                        dto.NumberOfAllowedTechnicalFouls,
                                        dto.EfficiencyFormula,
                                        dto.NumberOfAllowedPersonalFouls,
                                        dto.NumberOfTeamFoulsBeforeBonus,
                                        dto.TimeoutCountingStyle,
                                        dto.MaxTimeoutsCountPeriod1,
                                        dto.MaxTimeoutsCountPeriod2,
                                        dto.MaxTimeoutsCountPeriod3,
                                        dto.MaxTimeoutsCountPeriod4,
                                        dto.MaxTimeoutsCountHalf1,
                                        dto.MaxTimeoutsCountHalf2,
                                        dto.MaxTimeoutsCountOvertime,
                                        dto.AvailableTimeoutTypes);
        }

        /// <summary>
        /// Has no null check, so the rules must be present. The domain's timeout types go through
        /// GameRulesInfo's constructor, which substitutes the default set only when they are null.
        /// </summary>
        public static GameRulesInfo FromDomain(this Domain.GameRules value)
        {
            return new GameRulesInfo(value.NumberOfPeriods,
                                     value.PeriodLength,
                                     value.OverTimePeriodLength,
                                     value.BreakPeriodLength,
                                     value.BreakHalfLength,
                                     value.ShotClockLength,
                                     value.NumberOfAllowedPersonalFouls,
                                     value.NumberOfTeamFoulsBeforeBonus,
                                     value.NumberOfAllowedTechnicalFouls,
                                     value.EfficiencyFormula,
                                     value.TimeoutCountingStyle,
                                     value.MaxTimeoutsCountPeriod1,
                                     value.MaxTimeoutsCountPeriod2,
                                     value.MaxTimeoutsCountPeriod3,
                                     value.MaxTimeoutsCountPeriod4,
                                     value.MaxTimeoutsCountHalf1,
                                     value.MaxTimeoutsCountHalf2,
                                     value.MaxTimeoutsCountOvertime,
                                     value.AvailableTimeoutTypes);
        }

        /// <summary>
        /// Copies the ten team detail values by position; there is no null check.
        /// </summary>
        public static Domain.TeamGeneralDetails FromDto(this TeamGeneralInfo dto)
        {
            return new Domain.TeamGeneralDetails(dto.Name,
                                                 dto.ShortName,
                                                 dto.LongCode,
                                                 dto.ShortCode,
                                                 dto.DwhTeamId,
                                                 dto.PrimaryColor,
                                                 dto.SecondaryColor,
                                                 dto.NameInternational,
                                                 dto.ShortNameInternational,
                                                 dto.CodeInternational);
        }

        /// <summary>
        /// Carries over the backup-computer and backup-log capture flags.
        /// </summary>
        public static Domain.OperatingMode FromDto(this OperatingModeInfo dto)
        {
            return new Domain.OperatingMode(dto.IsBackupComputer, dto.IsCapturingBackupLog);
        }

        /// <summary>
        /// Copies the clock's timestamp, remaining time and running flag into the domain
        /// ClockState.
        /// </summary>
        public static Domain.ClockState ToDomain(this Events.Clock.ClockState dto)
        {
            return new Domain.ClockState(dto.TimeStampUtc, dto.RemainingTime, dto.IsRunning);
        }

        public static Domain.GameTime ToDomain(this GameActionTimeInfo dto)
        {
            if (dto != null)
            {
                return new Domain.GameTime(dto.Period.ToDomain(), dto.GameTime, dto.ActualTimeUtc);
            }

            return null;
        }

        /// <summary>
        /// Wraps X and Y in a CourtPoint and keeps area and points; null maps to null.
        /// </summary>
        public static Domain.CourtLocation ToDomain(this CourtLocationInfo info)
        {
            if (info != null)
            {
                return new Domain.CourtLocation(new Domain.CourtPoint(info.X, info.Y), info.Area, info.Points);
            }

            return null;
        }

        /// <summary>
        /// Goes back through CourtLocationInfo's constructor, so the point's X and Y are checked
        /// against 0 to 100 again here.
        /// </summary>
        public static CourtLocationInfo FromDomain(this Domain.CourtLocation location)
        {
            if (location != null)
            {
                return new CourtLocationInfo(location.Point.X, location.Point.Y, location.Area, location.Points);
            }

            return null;
        }

        /// <summary>
        /// Copies number, length and overtime flag; null maps to null.
        /// </summary>
        public static Events.PeriodControl.PeriodInfo FromDomain(this Domain.Period period)
        {
            if (period != null)
            {
                return new Events.PeriodControl.PeriodInfo(period.Number, period.Length, period.IsOvertime);
            }

            return null;
        }

        /// <summary>
        /// Inverse of FromDomain, with the same null handling.
        /// </summary>
        public static Domain.Period ToDomain(this Events.PeriodControl.PeriodInfo info)
        {
            if (info != null)
            {
                return new Domain.Period(info.Number, info.Length, info.IsOvertime);
            }

            return null;
        }
    }
}
