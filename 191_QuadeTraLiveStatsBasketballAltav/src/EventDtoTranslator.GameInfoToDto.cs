/*
 * Converts basketball domain models into their data-contract counterparts, as one part of the
 * two-way event translator. The info converters copy plain fields one to one and hand nested
 * values, enums and collections to other ToDto overloads, so a whole snapshot maps through a chain
 * of calls. Each event converter first returns null for a null event, then copies the fixture id,
 * sequence number and event time plus its own payload. Only after the DTO is fully built does it
 * pass that DTO, with its source model, to SetEventDtoMetadata. Every method here is static and
 * keeps no state between calls.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using StatisticianInfoDto = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.StatisticianInfoDto;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Maps the statistician role enum one to one; any value other than Opertator or Caller,
        /// including a numeric cast with no named member, throws rather than falling back to a
        /// default.
        /// </summary>
        private static StatisticianRoleDto ToDto(StatisticianRole model)
        {
            switch (model)
            {
                // Each named role maps to the DTO member of the same name, so adding a role to the
                // domain enum needs a matching case here or conversions of it will reach the throw
                // below.
                case StatisticianRole.Opertator:
                    return StatisticianRoleDto.Opertator;
                case StatisticianRole.Caller:
                    return StatisticianRoleDto.Caller;
            }
            throw new NotSupportedException($"Specified {nameof(StatisticianRole)} value is not supported: {model}.");
        }

        /// <summary>
        /// Null in gives null out, so an event without a location carries a null Location rather
        /// than failing; X and Y are copied as they are while Area and Points go through their own
        /// overloads.
        /// </summary>
        private static CourtLocationInfoDto ToDto(CourtLocationInfo model)
        {
            if (model == null) return null;
            return new CourtLocationInfoDto
            {
                X = model.X,
                Y = model.Y,
                Area = ToDto(model.Area),
                Points = ToDto(model.Points)
            };
        }
        /// <summary>
        /// Pairs the referenced game action id with its Order, which is converted through its own
        /// overload.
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
        /// Period needs conversion, but GameTime and ActualTimeUtc are copied unchanged, so the DTO
        /// keeps both time values of the action side by side.
        /// </summary>
        private static GameActionTimeInfoDto ToDto(GameActionTimeInfo model)
        {
            if (model == null) return null;
            return new GameActionTimeInfoDto
            {
                Period = ToDto(model.Period),
                GameTime = model.GameTime,
                ActualTimeUtc = model.ActualTimeUtc
            };
        }
        /// <summary>
        /// Every rule value is a direct copy except TimeoutCountingStyle and AvailableTimeoutTypes,
        /// the only two that need conversion.
        /// </summary>
        private static GameRulesInfoDto ToDto(GameRulesInfo model)
        {
            if (model == null) return null;
            // AvailableTimeoutTypes uses an explicit Func<ActionSubtype, ActionSubtypeDto> because
            // ToDto is overloaded, and a bare method group would not tell Select which overload to
            // use. A null list stays null, and an empty list becomes an empty array.
            return new GameRulesInfoDto
            {
                NumberOfPeriods = model.NumberOfPeriods,
                PeriodLength = model.PeriodLength,
                OverTimePeriodLength = model.OverTimePeriodLength,
                NumberOfAllowedPersonalFouls = model.NumberOfAllowedPersonalFouls,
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
                AvailableTimeoutTypes = model.AvailableTimeoutTypes?.Select(new Func<ActionSubtype, ActionSubtypeDto>(ToDto)).ToArray()
            };
        }
        /// <summary>
        /// Every field is a straight copy with no nested conversion, so apart from the null guard
        /// nothing here can change or reject a value.
        /// </summary>
        private static GeneralGameInfoDto ToDto(GeneralGameInfo model)
        {
            if (model == null) return null;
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
                ExternalId = model.ExternalId,
                MatchId = model.MatchId,
                LeagueAbbreviation = model.LeagueAbbreviation
            };
        }
        /// <summary>
        /// OfficialType is the only converted field. IsDeleted is carried across, so a removed
        /// official still reaches the DTO as a flagged entry and is not dropped.
        /// </summary>
        private static OfficialInfoDto ToDto(OfficialInfo model)
        {
            if (model == null) return null;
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
				TvName=model.TvName,
				Nickname=model.Nickname,
				NationalityCodeIoc=model.NationalityCodeIoc,
				NamePronunciation=model.NamePronunciation,
				NationalityCode=model.NationalityCode,
                Country = model.Country
                , IsDeleted = model.IsDeleted
            };
        }

        /// <summary>
        /// Only the two operating flags are copied, so a null mode maps to null and not to a DTO
        /// with both flags false.
        /// </summary>
        private static OperatingModeInfoDto ToDto(OperatingModeInfo model)
        {
            if (model == null) return null;
            return new OperatingModeInfoDto
            {
                IsBackupComputer = model.IsBackupComputer,
                IsCapturingBackupLog = model.IsCapturingBackupLog
            };
        }
        /// <summary>
        /// Every player field, Position included, is a direct copy, so the DTO holds the same
        /// values and no overload runs for any of them.
        /// </summary>
        private static PlayerInfoDto ToDto(PlayerInfo model)
        {
            if (model == null) return null;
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
				Nickname = model.Nickname,
				NationalityCode = model.NationalityCode,
				NationalityCodeIoc = model.NationalityCodeIoc,
				Nationality = model.Nationality,
				NamePronunciation = model.NamePronunciation,
				ScoreboardName = model.ScoreboardName
            };
        }
        /// <summary>
        /// Role goes through the role converter above, which throws on an unnamed value, so one bad
        /// role aborts the whole statistician conversion.
        /// </summary>
        private static StatisticianInfoDto ToDto(StatisticianInfo model)
        {
            if (model == null) return null;
            return new StatisticianInfoDto
            {
                Id = model.Id,
                Role = ToDto(model.Role),
                Name = model.Name,
                Surname = model.Surname
            };
        }
        /// <summary>
        /// All team fields, colours and codes included, are direct copies, so a null team gives
        /// null and a present one keeps every value as it is.
        /// </summary>
        private static TeamGeneralInfoDto ToDto(TeamGeneralInfo model)
        {
            if (model == null) return null;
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
                Website = model.Website
            };
        }
        /// <summary>
        /// Type is the only converted field. IsDeleted is carried across as for officials, so
        /// deleted members stay visible to the receiver with their flag set.
        /// </summary>
        private static TeamMemberInfoDto ToDto(TeamMemberInfo model)
        {
            if (model == null) return null;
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
				NamePronunciation = model.NamePronunciation
                , IsDeleted = model.IsDeleted

            };
        }

        /// <summary>
        /// Besides the three fields every event shares, this event also carries TimeActualUtc and
        /// GameTime, and its BallPossession value goes through its own overload.
        /// </summary>
        private static BallPossessionChangedEventDto ToDto(BallPossessionChangedEvent model)
        {
            if (model == null)
                return null;
            var dto = new BallPossessionChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TimeActualUtc = model.TimeActualUtc,
                GameTime = model.GameTime,
                BallPossession = ToDto(model.BallPossession)
            };
            // Metadata is applied only after the initializer has filled the shared fields and the
            // payload, and a null model never gets here because of the early return.
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// A cleared fixture has no payload, so the DTO holds only the fixture id, sequence number
        /// and event time before its metadata is set.
        /// </summary>
        private static FixtureClearedEventDto ToDto(FixtureClearedEvent model)
        {
            if (model == null)
                return null;
            var dto = new FixtureClearedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Location goes through the court location converter, so a null location stays null inside
        /// an otherwise complete event DTO.
        /// </summary>
        private static GameActionFieldLocationModifiedEventDto ToDto(GameActionFieldLocationModifiedEvent model)
        {
            if (model == null)
                return null;
            var dto = new GameActionFieldLocationModifiedEventDto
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
        /// The removed action is named only by GameActionId, so the DTO carries no copy of the
        /// action itself.
        /// </summary>
        private static GameActionRemovedEventDto ToDto(GameActionRemovedEvent model)
        {
            if (model == null)
                return null;
            var dto = new GameActionRemovedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// GameClockTime is copied unchanged alongside the GameActionId of the action it belongs
        /// to.
        /// </summary>
        private static GameActionTimeModifiedEventDto ToDto(GameActionTimeModifiedEvent model)
        {
            if (model == null)
                return null;
            var dto = new GameActionTimeModifiedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameClockTime = model.GameClockTime
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// GameEventIds?.ToArray() builds a new array in the same order, so ids 5, 9, 2 arrive as
        /// [5, 9, 2]. That order, with TargetEventIdToInsertAfter, sets where the moved actions
        /// land, and a null list stays null.
        /// </summary>
        private static GameActionsMovedEventDto ToDto(GameActionsMovedEvent model)
        {
            if (model == null)
                return null;
            var dto = new GameActionsMovedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TargetEventIdToInsertAfter = model.TargetEventIdToInsertAfter,
                GameEventIds = model.GameEventIds?.ToArray(),
                MovedByUser = model.MovedByUser
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// GameRules goes through the rules converter above, so the explicit Func overload choice
        /// for timeout types applies here too.
        /// </summary>
        private static GameRulesUpdatedEventDto ToDto(GameRulesUpdatedEvent model)
        {
            if (model == null)
                return null;
            var dto = new GameRulesUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameRules = ToDto(model.GameRules)
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// GameDetails goes through the general info converter, which copies every field directly,
        /// so a null payload gives a DTO with null GameDetails.
        /// </summary>
        private static GeneralGameDetailsUpdatedEventDto ToDto(GeneralGameDetailsUpdatedEvent model)
        {
            if (model == null)
                return null;
            var dto = new GeneralGameDetailsUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameDetails = ToDto(model.GameDetails)
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Options goes through its own overload, copied after the three fields every event shares.
        /// </summary>
        private static LicenseOptionsSetEventDto ToDto(LicenseOptionsSetEvent model)
        {
            if (model == null)
                return null;
            var dto = new LicenseOptionsSetEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Options = ToDto(model.Options)
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// The lambda lets overload resolution choose ToDto by element type. Because that converter
        /// returns null for null, a list of three officials with a null in the middle gives a
        /// three-item array whose second item is null, and a null list stays null.
        /// </summary>
        private static OfficialsUpdatedEventDto ToDto(OfficialsUpdatedEvent model)
        {
            if (model == null)
                return null;
            var dto = new OfficialsUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Officials = model.Officials?.Select(x => ToDto(x)).ToArray()
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// OperatingMode goes through the operating mode converter, so a null mode is passed on as
        /// null.
        /// </summary>
        private static OperatingModeUpdatedEventDto ToDto(OperatingModeUpdatedEvent model)
        {
            if (model == null)
                return null;
            var dto = new OperatingModeUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                OperatingMode = ToDto(model.OperatingMode)
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// TeamId needs conversion, and PlayerOnCourtIds is turned into a new array in the same
        /// order, with null passed on as null.
        /// </summary>
        private static PlayersOnCourtChangedEventDto ToDto(PlayersOnCourtChangedEvent model)
        {
            if (model == null)
                return null;
            var dto = new PlayersOnCourtChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TeamId = ToDto(model.TeamId),
                PlayerOnCourtIds = model.PlayerOnCourtIds?.ToArray()
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Like the ball possession event, this one also carries TimeActualUtc and GameTime, and
        /// converts PossessionArrow through its own overload.
        /// </summary>
        private static PossessionArrowChangedEventDto ToDto(PossessionArrowChangedEvent model)
        {
            if (model == null)
                return null;
            var dto = new PossessionArrowChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TimeActualUtc = model.TimeActualUtc,
                GameTime = model.GameTime,
                PossessionArrow = ToDto(model.PossessionArrow)
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
    }
}
