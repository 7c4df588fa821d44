/*
 * Converts between event objects and their DTO forms in one direction at a time. The ToDto
 * overloads turn each domain event into its DTO, and the ToModel overloads turn DTO enums, info
 * objects and some events back into domain types. Every event conversion follows the same order:
 * return null for a null input, build the target with the shared FixtureId, SequenceNo and
 * UtcEventTime plus its own fields, then apply SetEventDtoMetadata or SetEventMetadata to the
 * finished object. Nested values go through the matching ToDto or ToModel overload, chosen by the
 * argument's type. The enum overloads map by name and throw NotSupportedException for any value
 * they do not list.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using System;
using System.Linq;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Builds the DTO for a score status change; the action time and status are converted by
        /// their own ToDto overloads rather than copied.
        /// </summary>
        private static ScoreStatusChangedEventDto ToDto(ScoreStatusChangedEvent model)
        {
            // A null event gives a null DTO instead of throwing, so callers can pass optional
            // events straight through.
            if (model == null)
            {
                return null;
            }

            var dto = new ScoreStatusChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                ActionTime = ToDto(model.ActionTime),
                Status = ToDto(model.Status)
            };

            // Metadata is applied after the initializer so that SetEventDtoMetadata receives a
            // fully built DTO alongside its source model.
            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Builds the DTO for an edited starting five; the team lists are copied element for
        /// element, with no per-player conversion.
        /// </summary>
        private static StartingFiveEditedEventDto ToDto(StartingFiveEditedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new StartingFiveEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1StartingFive = model.Team1StartingFive?.ToArray(),
                Team2StartingFive = model.Team2StartingFive?.ToArray()
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Has the same structure as the edited starting-five conversion, but produces the
        /// updated-event DTO type.
        /// </summary>
        private static StartingFiveUpdatedEventDto ToDto(StartingFiveUpdatedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new StartingFiveUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1StartingFive = model.Team1StartingFive?.ToArray(),
                Team2StartingFive = model.Team2StartingFive?.ToArray()
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Builds the DTO for a statistician update, converting each statistician through the ToDto
        /// overload that matches its element type.
        /// </summary>
        private static StatisticiansUpdatedEventDto ToDto(StatisticiansUpdatedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new StatisticiansUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Statisticians = model.Statisticians?.Select(ToDto).ToArray()
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Converts both teams' bench locations through the location ToDto overload. Team 1 and
        /// team 2 are kept in their own fields and are never swapped.
        /// </summary>
        private static TeamBenchLocationUpdatedEventDto ToDto(TeamBenchLocationUpdatedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new TeamBenchLocationUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1BenchLocation = ToDto(model.Team1BenchLocation),
                Team2BenchLocation = ToDto(model.Team2BenchLocation)
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// The team identifier and the general info are each converted by their own overloads, so a
        /// null TeamInfo is handled by that overload rather than here.
        /// </summary>
        private static TeamGeneralInfoUpdatedEventDto ToDto(TeamGeneralInfoUpdatedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new TeamGeneralInfoUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TeamId = ToDto(model.TeamId),
                TeamInfo = ToDto(model.TeamInfo)
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Builds the DTO for a team-members update, converting the team id and then each member in
        /// turn.
        /// </summary>
        private static TeamMembersUpdatedEventDto ToDto(TeamMembersUpdatedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            
            var dto = new TeamMembersUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TeamId = ToDto(model.TeamId),
                Members = model.Members?.Select(x => ToDto(x)).ToArray()
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Builds the DTO for a team-players update. Players are converted element by element into
        /// a new array, and a null Players list stays null.
        /// </summary>
        private static TeamPlayersUpdatedEventDto ToDto(TeamPlayersUpdatedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new TeamPlayersUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TeamId = ToDto(model.TeamId),
                Players = model.Players?.Select(x => ToDto(x)).ToArray()
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Converts each team's shooting direction through the ToDto overload that matches the
        /// property's type.
        /// </summary>
        private static TeamShootingDirectionUpdatedEventDto ToDto(TeamShootingDirectionUpdatedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new TeamShootingDirectionUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1ShootingDirection = ToDto(model.Team1ShootingDirection),
                Team2ShootingDirection = ToDto(model.Team2ShootingDirection)
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        
        /// <summary>
        /// Maps the location enum by name, not by number, so the DTO and model enums do not need
        /// matching numeric values.
        /// </summary>
        private static Location ToModel(LocationDto dto)
        {
            switch (dto)
            {
                case LocationDto.Undefined:
                    return Location.Undefined;
                case LocationDto.Left:
                    return Location.Left;
                case LocationDto.Right:
                    return Location.Right;
                // Any unlisted value, including an out-of-range cast such as (LocationDto)7, ends
                // here and throws NotSupportedException with the value in the message.
                default:
                    throw new NotSupportedException($"Specified {nameof(LocationDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// There is no Undefined case here, so only Before and After convert and every other value
        /// throws.
        /// </summary>
        private static RelativeOrder ToModel(RelativeOrderDto dto)
        {
            switch (dto)
            {
                case RelativeOrderDto.Before:
                    return RelativeOrder.Before;
                case RelativeOrderDto.After:
                    return RelativeOrder.After;
                // Throwing keeps an unknown ordering from being silently read as Before or After.
                default:
                    throw new NotSupportedException($"Specified {nameof(RelativeOrderDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Only Opertator and Caller are accepted. Any other value throws, so a role added to the dto
        /// enum must also be added here.
        /// </summary>
        private static StatisticianRole ToModel(StatisticianRoleDto dto)
        {
            switch (dto)
            {
                case StatisticianRoleDto.Opertator:
                    return StatisticianRole.Opertator;
                case StatisticianRoleDto.Caller:
                    return StatisticianRole.Caller;
                default:
                    throw new NotSupportedException($"Specified {nameof(StatisticianRoleDto)} value is not supported: {dto}.");
            }
        }

        /// <summary>
        /// Returns null for a null DTO. Otherwise the coordinates are passed through unchanged, and
        /// Area and Points go through their enum overloads, which may throw.
        /// </summary>
        private static CourtLocationInfo ToModel(CourtLocationInfoDto dto)
        {
            return dto == null
                ? null
                : new CourtLocationInfo(dto.X, dto.Y, ToModel(dto.Area), ToModel(dto.Points));
        }

        /// <summary>
        /// Builds the position from the referenced game action id and its Before/After order; the
        /// Order value passes through the RelativeOrder mapping, so any other value throws.
        /// </summary>
        private static GameActionRelativePosition ToModel(GameActionRelativePositionDto dto)
        {
            return new GameActionRelativePosition(dto.GameActionId, ToModel(dto.Order));
        }

        /// <summary>
        /// A null DTO gives null. The period is converted while the game time and the actual UTC
        /// time are passed as they are.
        /// </summary>
        private static GameActionTimeInfo ToModel(GameActionTimeInfoDto dto)
        {
            return dto == null
                ? null
                : new GameActionTimeInfo(
                    ToModel(dto.Period),
                    dto.GameTime, 
                    dto.ActualTimeUtc
                );
        }

        /// <summary>
        /// Builds the rules object from the DTO's limits in the constructor's order. Only the
        /// timeout counting style and the timeout types need conversion.
        /// </summary>
        private static GameRulesInfo ToModel(GameRulesInfoDto dto)
        {
            return dto == null
                ? null
                : new GameRulesInfo(
                    dto.NumberOfPeriods, 
                    dto.PeriodLength, 
                    dto.OverTimePeriodLength, 
                    dto.BreakPeriodLength, 
                    dto.BreakHalfLength, 
                    dto.ShotClockLength, 
                    dto.NumberOfAllowedPersonalFouls, 
                    dto.NumberOfTeamFoulsBeforeBonus, 
                    dto.NumberOfAllowedTechnicalFouls, 
                    dto.EfficiencyFormula, 
                    ToModel(dto.TimeoutCountingStyle), 
                    dto.MaxTimeoutsCountPeriod1, 
                    dto.MaxTimeoutsCountPeriod2, 
                    dto.MaxTimeoutsCountPeriod3, 
                    dto.MaxTimeoutsCountPeriod4, 
                    dto.MaxTimeoutsCountHalf1, 
                    dto.MaxTimeoutsCountHalf2, 
                    dto.MaxTimeoutsCountOvertime, 
                    dto.AvailableTimeoutTypes?.Select(ToModel)
                );
        }

        /// <summary>
        /// All game-info fields are plain values, so the DTO is copied field for field into the
        /// constructor in order, with null giving null.
        /// </summary>
        private static GeneralGameInfo ToModel(GeneralGameInfoDto dto)
        {
            return dto == null
                ? null
                : new GeneralGameInfo(
                    dto.Number, 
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
        /// The only converted field is OfficialType. The rest, including IsDeleted, are copied as
        /// they are, so deleted officials still convert.
        /// </summary>
        private static OfficialInfo ToModel(OfficialInfoDto dto)
        {
            return dto == null
                ? null
                : new OfficialInfo(
                    dto.Id, 
                    dto.Name, 
                    dto.Surname, 
                    dto.InternationalName, 
                    dto.InternationalSurname, 
                    dto.ExternalId, 
                    dto.DwhExternalId, 
                    ToModel(dto.OfficialType), 
                    dto.ShirtNumber, 
                    dto.TvName,
                    dto.Nickname,
                    dto.NationalityCodeIoc,
                    dto.NamePronunciation,
                    dto.IsDeleted
                    );
        }

        /// <summary>
        /// Copies the two operating-mode flags; a null DTO gives null instead of a default mode.
        /// </summary>
        private static OperatingModeInfo ToModel(OperatingModeInfoDto dto)
        {
            return dto == null
                ? null
                : new OperatingModeInfo(
                    dto.IsBackupComputer, 
                    dto.IsCapturingBackupLog
                );
        }

        /// <summary>
        /// Every player field, Position included, is passed straight to the constructor without
        /// conversion; a null DTO gives null.
        /// </summary>
        private static PlayerInfo ToModel(PlayerInfoDto dto)
        {
            return dto == null 
                ? null 
                : new PlayerInfo(
                    dto.PlayerId, 
                    dto.Name, 
                    dto.Surname, 
                    dto.InternationalName, 
                    dto.InternationalSurname, 
                    dto.ExternalId, 
                    dto.DwhExternalId, 
                    dto.Position, 
                    dto.ShirtNumber, 
                    dto.IsCaptain, 
                    dto.IsActive, 
                    dto.Height,
                    dto.Classification, 
                    dto.Gender, 
                    dto.TvName, 
                    dto.Dob,
                    dto.Nickname,
                    dto.NationalityCode,
                    dto.NationalityCodeIoc,
                    dto.Nationality,
                    dto.NamePronunciation,
                    dto.ScoreboardName
                    );
        }

        /// <summary>
        /// Role is mapped through the statistician-role overload, so any role other than Opertator
        /// or Caller throws even though the other fields are valid.
        /// </summary>
        private static StatisticianInfo ToModel(StatisticianInfoDto dto)
        {
            return dto == null 
                ? null 
                : new StatisticianInfo(
                    dto.Id, 
                    ToModel(dto.Role), 
                    dto.Name, 
                    dto.Surname
                );
        }

        private static TeamGeneralInfo ToModel(TeamGeneralInfoDto dto)
        {
            // The cast only gives the null branch the TeamGeneralInfo type. The behaviour matches
            // the other info conversions.
            return dto == null 
                ? (TeamGeneralInfo)null 
                : new TeamGeneralInfo(
                        dto.Name,
                        dto.ShortName,
                        dto.LongCode,
                        dto.ShortCode, 
                        dto.DwhTeamId, 
                        dto.PrimaryColor, 
                        dto.SecondaryColor,
                        dto.NameInternational,
                        dto.ShortNameInternational,
                        dto.CodeInternational,
                        dto.Website
                    );
        }

        /// <summary>
        /// Converts a team member, mapping only Type through its enum overload; IsDeleted and the
        /// name fields are copied as they are.
        /// </summary>
        private static TeamMemberInfo ToModel(TeamMemberInfoDto dto)
        {
            return dto == null 
                ? null 
                : new TeamMemberInfo(
                    dto.Id, 
                    ToModel(dto.Type), 
                    dto.Name, 
                    dto.Surname, 
                    dto.InternationalName, 
                    dto.InternationalSurname,
                    dto.ExternalId,
                    dto.DwhExternalId,
                    dto.Country,
                    dto.TvName,
                    dto.Nickname,
                    dto.NamePronunciation,
                    dto.IsDeleted
                    );
        }

        private static BallPossessionChangedEvent ToModel(BallPossessionChangedEventDto dto)
        {
            if (dto == null) return null;
            // SequenceNo is set in an object initializer after construction because the
            // constructor takes only the fixture, times and converted possession.
            var result = new BallPossessionChangedEvent(dto.FixtureId, dto.UtcEventTime, dto.TimeActualUtc, dto.GameTime, ToModel(dto.BallPossession)) { SequenceNo = dto.SequenceNo };
            // Metadata is applied last so that SetEventMetadata sees the event with its SequenceNo
            // already set.
            SetEventMetadata(dto, result);
            return result;
        }


        /// <summary>
        /// A fixture-cleared event carries only the fixture id and event time, plus the sequence
        /// number and metadata applied afterwards.
        /// </summary>
        private static FixtureClearedEvent ToModel(FixtureClearedEventDto dto)
        {
            if (dto == null) return null;
            // As with the possession event, SequenceNo is assigned after construction, before
            // metadata is applied.
            var result = new FixtureClearedEvent(dto.FixtureId, dto.UtcEventTime) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, result);
            return result;
        }
    }
}
