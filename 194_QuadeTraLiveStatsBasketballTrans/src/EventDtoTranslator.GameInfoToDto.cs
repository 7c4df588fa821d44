/*
 * Translates basketball data between the exchanged DTO shapes and the domain model, as one part of
 * a two-way event translator. The ToModel overloads turn DTO enums and license options into model
 * values. The ToDto overloads turn model enums, info objects and several event types into DTOs.
 * Each enum mapping switches member by member and throws NotSupportedException for any value it
 * does not list. Each reference mapping returns null for a null input, except
 * GameActionRelativePosition, and hands nested values to the overload matching their type. Each
 * event mapping copies the fixture, sequence and time fields, then passes the finished DTO and its
 * model to SetEventDtoMetadata.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Maps the exchanged shot kind to the model value one-to-one by name. Any value not
        /// listed, including an undefined numeric value cast into the enum, throws
        /// NotSupportedException rather than falling back to None, so adding a member
        /// to ShotTypeDto requires a new case here or translation of that record fails.
        /// </summary>
        private static ShotType ToModel(ShotTypeDto dto)
        {
            switch (dto)
            {
                case ShotTypeDto.None: return ShotType.None;
                case ShotTypeDto.Dunk: return ShotType.Dunk;
                case ShotTypeDto.Layup: return ShotType.Layup;
                case ShotTypeDto.Fadeaway: return ShotType.Fadeaway;
                case ShotTypeDto.TipIn: return ShotType.TipIn;
                case ShotTypeDto.JumpShot: return ShotType.JumpShot;
                case ShotTypeDto.AlleyOop: return ShotType.AlleyOop;
                case ShotTypeDto.FloatingJumpShot: return ShotType.FloatingJumpShot;
                case ShotTypeDto.FadeawayJumpShot: return ShotType.FadeawayJumpShot;
                case ShotTypeDto.TurnaroundJumpShot: return ShotType.TurnaroundJumpShot;
                case ShotTypeDto.StepBackJumpShot: return ShotType.StepBackJumpShot;
                case ShotTypeDto.PullUpJumpShot: return ShotType.PullUpJumpShot;
                case ShotTypeDto.HookShot: return ShotType.HookShot;
                case ShotTypeDto.DrivingLayup: return ShotType.DrivingLayup;
                case ShotTypeDto.WrongBasket: return ShotType.WrongBasket;
                // The message carries the enum's name and the rejected value; an undefined numeric
                // value such as (ShotTypeDto)99 is formatted by the enum as the number 99.
                default: throw new NotSupportedException($"Specified {nameof(ShotTypeDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// Only In and Out are accepted; any other value throws, so a substitution record with an
        /// unset or out-of-range type aborts translation instead of being guessed.
        /// </summary>
        private static SubstitutionType ToModel(SubstitutionTypeDto dto)
        {
            switch (dto)
            {
                case SubstitutionTypeDto.In: return SubstitutionType.In;
                case SubstitutionTypeDto.Out: return SubstitutionType.Out;
                default: throw new NotSupportedException($"Specified {nameof(SubstitutionTypeDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// Unspecified is carried through as its own member alongside Team1 and Team2; it is not folded
        /// into either side.
        /// </summary>
        private static TeamId ToModel(TeamIdDto dto)
        {
            switch (dto)
            {
                case TeamIdDto.Unspecified: return TeamId.Unspecified;
                case TeamIdDto.Team1: return TeamId.Team1;
                case TeamIdDto.Team2: return TeamId.Team2;
                // A value cast from an integer outside the three members, such as (TeamIdDto)7,
                // lands here and stops translation of the enclosing record.
                default: throw new NotSupportedException($"Specified {nameof(TeamIdDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// Only coaches and assistant coaches can be translated; any other member kind throws.
        /// </summary>
        private static TeamMemberType ToModel(TeamMemberTypeDto dto)
        {
            switch (dto)
            {
                case TeamMemberTypeDto.Coach: return TeamMemberType.Coach;
                case TeamMemberTypeDto.AssistantCoach: return TeamMemberType.AssistantCoach;
                default: throw new NotSupportedException($"Specified {nameof(TeamMemberTypeDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// Accepts the three counting styles by name; any other value, including an undefined
        /// number cast into the enum, throws NotSupportedException naming that value.
        /// </summary>
        private static TimeoutCountingStyle ToModel(TimeoutCountingStyleDto dto)
        {
            switch (dto)
            {
                case TimeoutCountingStyleDto.Half: return TimeoutCountingStyle.Half;
                case TimeoutCountingStyleDto.Period: return TimeoutCountingStyle.Period;
                case TimeoutCountingStyleDto.Unlimited: return TimeoutCountingStyle.Unlimited;
                default: throw new NotSupportedException($"Specified {nameof(TimeoutCountingStyleDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// A null DTO yields null rather than a default options object, so callers must handle a
        /// missing license. Otherwise 26 arguments are passed by position: 25 read from the DTO and
        /// a final fixed false. Because they are matched by position and not by name, their order
        /// must follow the LicenseOptions constructor's parameter order. Swapping two arguments of
        /// the same type still compiles but silently exchanges the two options.
        /// </summary>
        private static LicenseOptions? ToModel(LicenseOptionsDto? dto)
        {
            if (dto == null)
                return null;
            
            return new LicenseOptions(
                dto.AllowChangeRulesets,
                dto.TurnoverLocationRequired,
                dto.FoulLocationRequired,
                dto.ApplyAutoTeamReboundsForFreeThrows,
                dto.ApplyAutoDeadReboundsForFreeThrows,
                dto.IncludeFreeThrowsAsSecondChancePoints,
                dto.IncludeFreeThrowsAsPointsFromTurnovers,
                dto.IncludeFreeThrowsAsFastBreakPoints,
                dto.SetReportHeader,
                dto.SetReportFooter,
                dto.SetBoxScore,
                dto.AllowChangeEfficiencyDisplay,
                dto.ChangeReportLanguage,
                dto.ChangeReportPack,
                dto.NameDisplayInternationalFormat,
                dto.Scoreboard,
                dto.Tvfeed,
                dto.AllowUnregisteredPlayers,
                dto.AllowEditingPlayers,
                dto.AllowAddingPlayers,
                dto.AllowEditingOfficials,
                dto.AllowAddingOfficials,
                dto.AllowEditingGameDetails,
                dto.AllowEditingPlayerDetails,
                dto.ShowEfficiency,
                false); // allowPostGameEdits: the dto has no such option
        }
        
        /// <summary>
        /// The model-to-DTO direction for gender keeps Unspecified as its own value rather than
        /// mapping it to Male or Female. Any value outside the three listed throws.
        /// </summary>
        private static GenderDto ToDto(Gender model)
        {
            switch (model)
            {
                case Gender.Unspecified: return GenderDto.Unspecified;
                case Gender.Male: return GenderDto.Male;
                case Gender.Female: return GenderDto.Female;
                default: throw new NotSupportedException($"Specified {nameof(Gender)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Undefined passes through as LocationDto.Undefined and is not treated as an error; only
        /// values outside the three listed throw.
        /// </summary>
        private static LocationDto ToDto(Location model)
        {
            switch (model)
            {
                case Location.Undefined: return LocationDto.Undefined;
                case Location.Left: return LocationDto.Left;
                case Location.Right: return LocationDto.Right;
                default: throw new NotSupportedException($"Specified {nameof(Location)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Maps the four class years and NotSpecified one to one, so an unspecified year stays
        /// distinguishable from a real one in the DTO.
        /// </summary>
        private static PlayerYearDto ToDto(PlayerYear model)
        {
            switch (model)
            {
                case PlayerYear.NotSpecified: return PlayerYearDto.NotSpecified;
                case PlayerYear.Freshman: return PlayerYearDto.Freshman;
                case PlayerYear.Sophomore: return PlayerYearDto.Sophomore;
                case PlayerYear.Junior: return PlayerYearDto.Junior;
                case PlayerYear.Senior: return PlayerYearDto.Senior;
                default: throw new NotSupportedException($"Specified {nameof(PlayerYear)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Only After and Before exist here, so there is no neutral value; anything else throws.
        /// </summary>
        private static RelativeOrderDto ToDto(RelativeOrder model)
        {
            switch (model)
            {
                case RelativeOrder.After: return RelativeOrderDto.After;
                case RelativeOrder.Before: return RelativeOrderDto.Before;
                default: throw new NotSupportedException($"Specified {nameof(RelativeOrder)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Unknown is carried through as its own member and not folded into Home or Away.
        /// </summary>
        private static ShirtSetDto ToDto(ShirtSet model)
        {
            switch (model)
            {
                case ShirtSet.Unknown: return ShirtSetDto.Unknown;
                case ShirtSet.Home: return ShirtSetDto.Home;
                case ShirtSet.Away: return ShirtSetDto.Away;
                default: throw new NotSupportedException($"Specified {nameof(ShirtSet)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Member names are matched as they stand on both sides, so renaming a member in either
        /// enum means editing this case too. Any other role throws, and that also aborts the
        /// StatisticianInfo mapping that calls this overload.
        /// </summary>
        private static StatisticianRoleDto ToDto(StatisticianRole model)
        {
            switch (model)
            {
                case StatisticianRole.Opertator: return StatisticianRoleDto.Opertator;
                case StatisticianRole.Caller: return StatisticianRoleDto.Caller;
                default: throw new NotSupportedException($"Specified {nameof(StatisticianRole)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Unknown is kept as its own member alongside Home and Away; any other value throws.
        /// </summary>
        private static TeamAdvantageDto ToDto(TeamAdvantage model)
        {
            switch (model)
            {
                case TeamAdvantage.Unknown: return TeamAdvantageDto.Unknown;
                case TeamAdvantage.Home: return TeamAdvantageDto.Home;
                case TeamAdvantage.Away: return TeamAdvantageDto.Away;
                default: throw new NotSupportedException($"Specified {nameof(TeamAdvantage)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Returns null for a null model. X and Y are copied as they are, with no scaling or
        /// clamping. Area and Points go through the ToDto overloads chosen by their property types,
        /// and any exception those throw propagates out of this method.
        /// </summary>
        private static CourtLocationInfoDto? ToDto(CourtLocationInfo? model)
        {
            if (model == null)
                return null;
            
            return new CourtLocationInfoDto
            {
                X = model.X,
                Y = model.Y,
                Area = ToDto(model.Area),
                Points = ToDto(model.Points)
            };
        }
        
        /// <summary>
        /// Unlike the neighbouring overloads, the parameter is declared non-nullable and is not
        /// checked for null, so callers must pass an instance. Order goes through the RelativeOrder
        /// mapping above, which accepts only After and Before.
        /// </summary>
        private static GameActionRelativePositionDto ToDto(GameActionRelativePosition model)
        {
            return new GameActionRelativePositionDto
            {
                GameActionId = model.GameActionId,
                Order = ToDto(model.Order)
            };
        }
        
        /// <summary>
        /// Returns null for a null model. Period is converted through its own overload, while
        /// GameTime and ActualTimeUtc are copied unchanged, with no time-zone or unit conversion.
        /// </summary>
        private static GameActionTimeInfoDto? ToDto(GameActionTimeInfo? model)
        {
            if (model == null)
                return null;
            
            return new GameActionTimeInfoDto
            {
                Period = ToDto(model.Period),
                GameTime = model.GameTime,
                ActualTimeUtc = model.ActualTimeUtc
            };
        }
        
        /// <summary>
        /// Returns null for a null model. Most rule values are copied one to one, and
        /// TimeoutCountingStyle goes through its own overload. For AvailableTimeoutTypes, a null
        /// list stays null and is not turned into an empty array. An empty list becomes an empty
        /// array. Otherwise each element is mapped through the ToDto overload for its type into a
        /// new array, so later changes to the model's collection do not show in the DTO.
        /// </summary>
        private static GameRulesInfoDto? ToDto(GameRulesInfo? model)
        {
            if (model == null)
                return null;
            
            GameRulesInfoDto gameRulesInfoDto = new GameRulesInfoDto
            {
                NumberOfPeriods = model.NumberOfPeriods,
                PeriodLength = model.PeriodLength,
                OverTimePeriodLength = model.OverTimePeriodLength,
                NumberOfAllowedPersonalFouls = model.NumberOfAllowedPersonalFouls,
                NumberOfTeamFoulsBeforeOneAndOne = model.NumberOfTeamFoulsBeforeOneAndOne,
                NumberOfTeamFoulsBeforeBonus = model.NumberOfTeamFoulsBeforeBonus,
                BreakPeriodLength = model.BreakPeriodLength,
                BreakHalfLength = model.BreakHalfLength,
                ShotClockLength = model.ShotClockLength,
                NumberOfAllowedTechnicalFouls = model.NumberOfAllowedTechnicalFouls,
                EfficiencyFormula = model.EfficiencyFormula,
                TimeoutCountingStyle = ToDto(model.TimeoutCountingStyle),
                MaxTimeoutsCountPeriod1 = model.MaxTimeoutsCountPeriod1,
                MaxTimeoutsCountPeriod2 = model.MaxTimeoutsCountPeriod2,
                MaxTimeoutsCountPeriod3 = model.MaxTimeoutsCountPeriod3,
                MaxTimeoutsCountPeriod4 = model.MaxTimeoutsCountPeriod4,
                MaxTimeoutsCountHalf1 = model.MaxTimeoutsCountHalf1,
                MaxTimeoutsCountHalf2 = model.MaxTimeoutsCountHalf2,
                MaxTimeoutsCountOvertime = model.MaxTimeoutsCountOvertime,
                AvailableTimeoutTypes = model.AvailableTimeoutTypes?.Select(ToDto).ToArray(),
                IsDeadBallRegistrationEnabled = model.IsDeadBallRegistrationEnabled,
                JumpBallStartsOvertimePeriods = model.JumpBallStartsOvertimePeriods,
                RegisterReboundForShotClockViolation = model.RegisterReboundForShotClockViolation,
                // The model carries none of the following; they take the values the DTO declares
                // as defaults.
                IsCourtLocationForTurnoverSupported = true,
                IsCourtLocationForFoulSupported = true,
                IsCourtLocationForShotSupported = true,
                IsTurnoverEnabled = true,
                IsBallPossessionEnabled = true,
                IsShootingDirectionEnabled = true,
                IsTeamBenchLocationEnabled = true,
                PossessionHandling = default,
                IsDeadBallAfterJumpBallTeamRebound = false,
                IsDeadBallReboundAfterShotClockViolation = false
            };

            // The instance is built fully in the initializer above, so nothing is set between
            // construction and return.
            return gameRulesInfoDto;
        }
        
        /// <summary>
        /// Returns null for a null model. Only Gender is converted, through the enum mapping above,
        /// and it throws for an unlisted value. Every other field, including ScheduledOn and
        /// SpectatorsCount, is copied unchanged.
        /// </summary>
        private static GeneralGameInfoDto? ToDto(GeneralGameInfo? model)
        {
            if (model == null)
                return null;
            
            return new GeneralGameInfoDto
            {
                Number = model.Number,
                CompetitionName = model.CompetitionName,
                CompetitionNameInternational = model.CompetitionNameInternational,
                ScheduledOn = model.ScheduledOn,
                Country = model.Country,
                City = model.City,
                Venue = model.Venue,
                VenueNameInternational = model.VenueNameInternational,
                Court = model.Court,
                SpectatorsCount = model.SpectatorsCount,
                Gender = ToDto(model.Gender),
                ExternalId = model.ExternalId,
                MatchId = model.MatchId,
                LeagueAbbreviation = model.LeagueAbbreviation,
                IsConferenceGame = model.IsConferenceGame,
                IsNeutralVenue = model.IsNeutralVenue
            };
        }
        
        /// <summary>
        /// Returns null for a null model. OfficialType goes through the overload for its type.
        /// IsDeleted is copied rather than acted on, so deleted officials are not filtered out here
        /// and reach the DTO with the flag set.
        /// </summary>
        private static OfficialInfoDto? ToDto(OfficialInfo? model)
        {
            if (model == null)
                return null;
            
            return new OfficialInfoDto
            {
                Id = model.Id,
                Name = model.Name,
                Surname = model.Surname,
                InternationalName = model.InternationalName,
                InternationalSurname = model.InternationalSurname,
                ExternalId = model.ExternalId,
                DwhExternalId = model.DwhExternalId,
                OfficialType = ToDto(model.OfficialType),
                ShirtNumber = model.ShirtNumber,
                TvName = model.TvName,
                Nickname = model.Nickname,
                NationalityCodeIoc = model.NationalityCodeIoc,
                NamePronunciation = model.NamePronunciation,
                NationalityCode = model.NationalityCode,
                Country = model.Country,
                IsDeleted = model.IsDeleted
            };
        }
        
        /// <summary>
        /// Returns null for a null model; otherwise the two mode flags are copied as they are.
        /// </summary>
        private static OperatingModeInfoDto? ToDto(OperatingModeInfo? model)
        {
            if (model == null)
                return null;
            
            return new OperatingModeInfoDto
            {
                IsBackupComputer = model.IsBackupComputer,
                IsCapturingBackupLog = model.IsCapturingBackupLog
            };
        }
        
        /// <summary>
        /// Returns null for a null model. Only Year is converted, through the PlayerYear mapping.
        /// Gender is assigned directly here, unlike GeneralGameInfo, where it goes through the
        /// Gender mapping, so this property's model and DTO types must already agree for this line
        /// to compile.
        /// </summary>
        private static PlayerInfoDto? ToDto(PlayerInfo? model)
        {
            if (model == null)
                return null;
            
            return new PlayerInfoDto
            {
                PlayerId = model.PlayerId,
                Name = model.Name,
                Surname = model.Surname,
                InternationalName = model.InternationalName,
                InternationalSurname = model.InternationalSurname,
                ExternalId = model.ExternalId,
                DwhExternalId = model.DwhExternalId,
                Position = model.Position,
                ShirtNumber = model.ShirtNumber,
                IsCaptain = model.IsCaptain,
                IsActive = model.IsActive,
                Height = model.Height,
                Classification = model.Classification,
                Gender = model.Gender,
                TvName = model.TvName,
                Dob = model.Dob,
                Year = ToDto(model.Year),
                Nickname = model.Nickname,
                NationalityCode = model.NationalityCode,
                NationalityCodeIoc = model.NationalityCodeIoc,
                Nationality = model.Nationality,
                NamePronunciation = model.NamePronunciation,
                ScoreboardName = model.ScoreboardName
            };
        }
        
        /// <summary>
        /// Returns null for a null model. Role goes through the StatisticianRole mapping, so an
        /// unlisted role throws instead of producing a statistician without a role.
        /// </summary>
        private static StatisticianInfoDto? ToDto(StatisticianInfo? model)
        {
            if (model == null)
                return null;
            
            return new StatisticianInfoDto
            {
                Id = model.Id,
                Role = ToDto(model.Role),
                Name = model.Name,
                Surname = model.Surname
            };
        }
        
        /// <summary>
        /// Returns null for a null model. TeamAdvantage is converted through its mapping. The
        /// competition and conference win and loss counts, colors and codes are copied unchanged,
        /// with no totals derived from them.
        /// </summary>
        private static TeamGeneralInfoDto? ToDto(TeamGeneralInfo? model)
        {
            if (model == null)
                return null;
            
            return new TeamGeneralInfoDto
            {
                Name = model.Name,
                ShortName = model.ShortName,
                LongCode = model.LongCode,
                ShortCode = model.ShortCode,
                DwhTeamId = model.DwhTeamId,
                PrimaryColor = model.PrimaryColor,
                SecondaryColor = model.SecondaryColor,
                NameInternational = model.NameInternational,
                ShortNameInternational = model.ShortNameInternational,
                CodeInternational = model.CodeInternational,
                Website = model.Website,
                CompetitionWins = model.CompetitionWins,
                CompetitionLosses = model.CompetitionLosses,
                ConferenceWins = model.ConferenceWins,
                ConferenceLosses = model.ConferenceLosses,
                TeamAdvantage = ToDto(model.TeamAdvantage),
                IsExhibitionGame = model.IsExhibitionGame
            };
        }
        
        /// <summary>
        /// Returns null for a null model. Type goes through the overload matching the model's
        /// member type. As with officials, IsDeleted is copied and not used to skip the member.
        /// </summary>
        private static TeamMemberInfoDto? ToDto(TeamMemberInfo? model)
        {
            if (model == null)
                return null;
            
            return new TeamMemberInfoDto
            {
                Id = model.Id,
                Type = ToDto(model.Type),
                Name = model.Name,
                Surname = model.Surname,
                InternationalName = model.InternationalName,
                InternationalSurname = model.InternationalSurname,
                ExternalId = model.ExternalId,
                DwhExternalId = model.DwhExternalId,
                Country = model.Country,
                TvName = model.TvName,
                Nickname = model.Nickname,
                NamePronunciation = model.NamePronunciation,
                IsDeleted = model.IsDeleted
            };
        }

        /// <summary>
        /// Returns null for a null model. Among the events in this part, only this one also copies
        /// TimeActualUtc and GameTime besides the identifying fields. BallPossession goes through
        /// the overload for its type.
        /// </summary>
        private static BallPossessionChangedEventDto? ToDto(BallPossessionChangedEvent? model)
        {
            if (model == null)
            {
                return null;
            }

            BallPossessionChangedEventDto dto = new BallPossessionChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TimeActualUtc = model.TimeActualUtc,
                GameTime = model.GameTime,
                BallPossession = ToDto(model.BallPossession)
            };

            // Runs after the initializer so that it receives a DTO whose own fields are already
            // set; it is given the model as the source.
            SetEventDtoMetadata(model, dto);

            return dto;
        }
        
        /// <summary>
        /// Returns null for a null model. A null Comments collection stays null. Otherwise ToArray
        /// builds a new array holding the same elements, so adding to or removing from the model's
        /// collection later does not change the DTO.
        /// </summary>
        private static CommentsUpdatedEventDto? ToDto(CommentsUpdatedEvent? model)
        {
            if (model == null)
            {
                return null;
            }

            CommentsUpdatedEventDto dto = new CommentsUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Comments = model.Comments?.ToArray()
            };

            // Same ordering as the other event mappings: the typed fields first, then the shared
            // metadata from the model.
            SetEventDtoMetadata(model, dto);

            return dto;
        }
        
        /// <summary>
        /// Returns null for a null model. The event carries only FixtureId, SequenceNo and
        /// UtcEventTime, so those and the metadata applied next make up the whole DTO.
        /// </summary>
        private static FixtureClearedEventDto? ToDto(FixtureClearedEvent? model)
        {
            if (model == null)
            {
                return null;
            }

            FixtureClearedEventDto dto = new FixtureClearedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        
        /// <summary>
        /// Returns null for a null model. GameActionId identifies which recorded action moved, and
        /// Location is converted by the overload matching its type. An exception from that overload
        /// aborts this event's translation.
        /// </summary>
        private static GameActionFieldLocationModifiedEventDto? ToDto(GameActionFieldLocationModifiedEvent? model)
        {
            if (model == null)
            {
                return null;
            }

            GameActionFieldLocationModifiedEventDto dto = new GameActionFieldLocationModifiedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                Location = ToDto(model.Location)
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        
        /// <summary>
        /// Returns null for a null model. Only the action's id is carried, with no copy of the
        /// removed action itself, so the receiver must already know the action to remove it.
        /// </summary>
        private static GameActionRemovedEventDto? ToDto(GameActionRemovedEvent? model)
        {
            if (model == null)
            {
                return null;
            }

            GameActionRemovedEventDto dto = new GameActionRemovedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId
            };

            // Metadata is applied last here as well, after FixtureId, SequenceNo, UtcEventTime and
            // GameActionId are set.
            SetEventDtoMetadata(model, dto);

            return dto;
        }
    }
}
