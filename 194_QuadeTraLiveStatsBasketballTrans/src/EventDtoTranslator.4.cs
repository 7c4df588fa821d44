using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Maps the exchanged shot kind to the model value one-to-one by name. Any value not
        /// listed, including an undefined numeric value cast into the enum, throws
        /// NotSupportedException rather than falling back to Default or Unknown, so adding a member
        /// to ShotTypeDto requires a new case here or translation of that record fails.
        /// </summary>
        private static ShotType ToModel(ShotTypeDto dto)
        {
            switch (dto)
            {
                case ShotTypeDto.Default: return ShotType.Default;
                case ShotTypeDto.Unknown: return ShotType.Unknown;
                case ShotTypeDto.SimpleJumper: return ShotType.SimpleJumper;
                case ShotTypeDto.BanksJumpShot: return ShotType.BanksJumpShot;
                case ShotTypeDto.FloatingJumpShot: return ShotType.FloatingJumpShot;
                case ShotTypeDto.JumpHook: return ShotType.JumpHook;
                case ShotTypeDto.FadeAway: return ShotType.FadeAway;
                case ShotTypeDto.FadeAwayBanksJumper: return ShotType.FadeAwayBanksJumper;
                case ShotTypeDto.FadeAwayFloatingJumpShot: return ShotType.FadeAwayFloatingJumpShot;
                case ShotTypeDto.Dunk: return ShotType.Dunk;
                case ShotTypeDto.TipIn: return ShotType.TipIn;
                case ShotTypeDto.Layup: return ShotType.Layup;
                case ShotTypeDto.FloatingLayup: return ShotType.FloatingLayup;
                case ShotTypeDto.ReverseLayup: return ShotType.ReverseLayup;
                case ShotTypeDto.DrivingLayup: return ShotType.DrivingLayup;
                // Default and Unknown are distinct members mapped separately above, so an
                // unrecognised number never silently becomes either of them.
                default: throw new NotSupportedException($"Specified {nameof(ShotTypeDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// Only On and Off are accepted; any other value throws, so a substitution record with an
        /// unset or out-of-range type aborts translation instead of being guessed.
        /// </summary>
        private static SubstitutionType ToModel(SubstitutionTypeDto dto)
        {
            switch (dto)
            {
                case SubstitutionTypeDto.On: return SubstitutionType.On;
                case SubstitutionTypeDto.Off: return SubstitutionType.Off;
                default: throw new NotSupportedException($"Specified {nameof(SubstitutionTypeDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// TeamId3 is carried through as its own member alongside Home and Away; it is not folded
        /// into either side.
        /// </summary>
        private static TeamId ToModel(TeamIdDto dto)
        {
            switch (dto)
            {
                case TeamIdDto.Home: return TeamId.Home;
                case TeamIdDto.Away: return TeamId.Away;
                case TeamIdDto.TeamId3: return TeamId.TeamId3;
                default: throw new NotSupportedException($"Specified {nameof(TeamIdDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// Only players and coaches can be translated; any other member kind throws.
        /// </summary>
        private static TeamMemberType ToModel(TeamMemberTypeDto dto)
        {
            switch (dto)
            {
                case TeamMemberTypeDto.Player: return TeamMemberType.Player;
                case TeamMemberTypeDto.Coach: return TeamMemberType.Coach;
                default: throw new NotSupportedException($"Specified {nameof(TeamMemberTypeDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// The counting style decides which of the per-period, per-half or overtime timeout limits
        /// in the rules apply, so it must map exactly; an unknown style throws.
        /// </summary>
        private static TimeoutCountingStyle ToModel(TimeoutCountingStyleDto dto)
        {
            switch (dto)
            {
                case TimeoutCountingStyleDto.PerGameHalf: return TimeoutCountingStyle.PerGameHalf;
                case TimeoutCountingStyleDto.PerGamePeriod: return TimeoutCountingStyle.PerGamePeriod;
                case TimeoutCountingStyleDto.PerGameTotal: return TimeoutCountingStyle.PerGameTotal;
                default: throw new NotSupportedException($"Specified {nameof(TimeoutCountingStyleDto)} value is not supported: {dto}.");
            }
        }
        
        /// <summary>
        /// A missing options object yields null rather than a default set of options, so callers
        /// must treat null as "not supplied".
        /// </summary>
        private static LicenseOptions? ToModel(LicenseOptionsDto? dto)
        {
            if (dto == null)
                return null;
            
            // Arguments are passed by position, so this order must match the LicenseOptions
            // constructor parameter order exactly; since every value here is a flag of the same
            // kind, swapping two lines still compiles but silently exchanges two options.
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
                dto.AllowPostGameEdits);
        }
        
        /// <summary>
        /// Model-to-transfer mappings from here on follow the same rule: each known member maps to
        /// the member of the same name, and anything else throws NotSupportedException.
        /// </summary>
        private static GenderDto ToDto(Gender model)
        {
            switch (model)
            {
                case Gender.Male: return GenderDto.Male;
                case Gender.Female: return GenderDto.Female;
                case Gender.Undefined: return GenderDto.Undefined;
                default: throw new NotSupportedException($"Specified {nameof(Gender)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Location values for the transfer shape; an unlisted location throws.
        /// </summary>
        private static LocationDto ToDto(Location model)
        {
            switch (model)
            {
                case Location.Default: return LocationDto.Default;
                case Location.Court: return LocationDto.Court;
                case Location.BelowBasket: return LocationDto.BelowBasket;
                default: throw new NotSupportedException($"Specified {nameof(Location)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Only the five listed player years are accepted.
        /// </summary>
        private static PlayerYearDto ToDto(PlayerYear model)
        {
            switch (model)
            {
                case PlayerYear.Undefined: return PlayerYearDto.Undefined;
                case PlayerYear.Graduated: return PlayerYearDto.Graduated;
                case PlayerYear.Senior: return PlayerYearDto.Senior;
                case PlayerYear.Junior: return PlayerYearDto.Junior;
                case PlayerYear.Sophomore: return PlayerYearDto.Sophomore;
                default: throw new NotSupportedException($"Specified {nameof(PlayerYear)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Before and After are the only orders; they decide on which side of the referenced action
        /// another action is placed.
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
        
        private static ShirtSetDto ToDto(ShirtSet model)
        {
            switch (model)
            {
                case ShirtSet.ScoreboardAndDefault: return ShirtSetDto.ScoreboardAndDefault;
                case ShirtSet.Default: return ShirtSetDto.Default;
                case ShirtSet.Scoreboard: return ShirtSetDto.Scoreboard;
                default: throw new NotSupportedException($"Specified {nameof(ShirtSet)} value is not supported: {model}.");
            }
        }
        
        private static StatisticianRoleDto ToDto(StatisticianRole model)
        {
            switch (model)
            {
                case StatisticianRole.Statistician: return StatisticianRoleDto.Statistician;
                case StatisticianRole.Official: return StatisticianRoleDto.Official;
                default: throw new NotSupportedException($"Specified {nameof(StatisticianRole)} value is not supported: {model}.");
            }
        }
        
        private static TeamAdvantageDto ToDto(TeamAdvantage model)
        {
            switch (model)
            {
                case TeamAdvantage.None: return TeamAdvantageDto.None;
                case TeamAdvantage.SuggestedByStats: return TeamAdvantageDto.SuggestedByStats;
                case TeamAdvantage.SetByUser: return TeamAdvantageDto.SetByUser;
                default: throw new NotSupportedException($"Specified {nameof(TeamAdvantage)} value is not supported: {model}.");
            }
        }
        
        /// <summary>
        /// Null in gives null out. Area and Points go through their own enum mappings, so an
        /// unsupported value in either makes the whole conversion throw, while X and Y are copied
        /// unchanged.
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
        /// Unlike the other object conversions this one has no null check, so a null position
        /// causes a NullReferenceException on the first member access.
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
        /// Null time info gives null; the period is mapped through its own conversion and the two
        /// times are copied as they are.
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
        /// Null rules give null. AvailableTimeoutTypes stays null when the model list is null and
        /// otherwise becomes a new array, so an empty model list becomes an empty array, not null.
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
                AvailableTimeoutTypes = model.AvailableTimeoutTypes?.Select(ToDto).ToArray()
            };
            
            // These three flags are set after the initializer rather than inside it; the result is
            // the same, as nothing in between reads the object.
            gameRulesInfoDto.IsDeadBallRegistrationEnabled = model.IsDeadBallRegistrationEnabled;
            gameRulesInfoDto.JumpBallStartsOvertimePeriods = model.JumpBallStartsOvertimePeriods;
            gameRulesInfoDto.RegisterReboundForShotClockViolation = model.RegisterReboundForShotClockViolation;

            return gameRulesInfoDto;
        }
        
        /// <summary>
        /// Null game info gives null; only Gender needs an enum mapping, and an unsupported gender
        /// throws.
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
        /// Null official gives null; the official type is mapped through its own conversion and may
        /// throw, and IsDeleted is copied so removed officials still appear in the transfer shape.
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
        /// Null player gives null. Gender is copied directly here, unlike GeneralGameInfo and the
        /// other types, where it goes through ToDto; only Year is mapped.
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
        /// Null statistician gives null; the role mapping accepts only Statistician and Official.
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
        /// Null team info gives null; TeamAdvantage is the only value mapped, and None,
        /// SuggestedByStats and SetByUser are the accepted values.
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
        /// Null member gives null; Type goes through its own conversion and may throw, and deleted
        /// members are kept with IsDeleted set.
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
        /// Event conversions share one shape: null gives null, the common FixtureId, SequenceNo and
        /// UtcEventTime are copied with the event-specific fields, and then SetEventDtoMetadata
        /// fills in the rest. Here the possession side is also mapped, so an unsupported value
        /// throws before any metadata is written.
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

            // Called only after the object is built, so that it works on a complete transfer
            // object.
            SetEventDtoMetadata(model, dto);

            return dto;
        }
        
        private static CommentsUpdatedEventDto? ToDto(CommentsUpdatedEvent? model)
        {
            if (model == null)
            {
                return null;
            }

            // Comments are copied into a new array, so later changes to the model collection do
            // not show up in the transfer object; a null collection stays null.
            CommentsUpdatedEventDto dto = new CommentsUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Comments = model.Comments?.ToArray()
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        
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
        /// Location is converted with the CourtLocationInfo mapping, so a null location is sent as
        /// null rather than failing.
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
        /// Only the id of the removed action is sent; the receiver must already know that action to
        /// apply the removal.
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

            SetEventDtoMetadata(model, dto);

            return dto;
        }
    }
}
