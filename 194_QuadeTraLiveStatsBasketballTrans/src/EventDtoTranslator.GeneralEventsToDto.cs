/*
 * Converts basketball domain events about fixture setup, rosters, officials and game state into
 * their transfer DTOs, and maps a gender transfer value back to the domain. Every ToDto overload
 * here follows one pattern: it returns null for a null event, copies FixtureId, SequenceNo and
 * UtcEventTime, fills the event-specific fields, and then calls SetEventDtoMetadata before
 * returning. Nested values go through other ToDto overloads, which the compiler picks by argument
 * type. Collections go through null-conditional LINQ, so a null source stays null in the DTO
 * instead of becoming an empty array.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using B = QuadeTra.LiveStats.Basketball.Domain;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<QuadeTra.LiveStats.Domain.Events.Event, EventDto>
    {
        /// <summary>
        /// Game action id and clock time are copied unchanged, with no conversion, so the DTO keeps
        /// whatever time representation the model uses.
        /// </summary>
        private static DataContracts.Events.GameActionTimeModifiedEventDto ToDto(GameActionTimeModifiedEvent model)
        {
            // Returning null lets callers pass an absent event without a check of their own; the
            // same guard opens every overload in the file.
            if (model == null) return null;
            var dto = new DataContracts.Events.GameActionTimeModifiedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameClockTime = model.GameClockTime,
            };
            // Shared metadata is applied only after the object initializer has built the DTO;
            // every overload here keeps this order, and a new overload should too.
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// GameEventIds is enumerated once by ToArray into a new array, so the DTO holds a snapshot
        /// of the ids and the order in which they were given. TargetEventIdToInsertAfter and
        /// MovedByUser are copied as they are.
        /// </summary>
        private static DataContracts.Events.GameActionsMovedEventDto ToDto(GameActionsMovedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.GameActionsMovedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameEventIds = model.GameEventIds?.ToArray(),
                TargetEventIdToInsertAfter = model.TargetEventIdToInsertAfter,
                MovedByUser = model.MovedByUser,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// The rules object is converted by its own ToDto overload. What a null GameRules yields
        /// depends on that overload, not on this method.
        /// </summary>
        private static DataContracts.Events.GameRulesUpdatedEventDto ToDto(GameRulesUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.GameRulesUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameRules = ToDto(model.GameRules),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// GameDetails is delegated to a nested ToDto overload. Only the event itself is
        /// null-checked here.
        /// </summary>
        private static DataContracts.Events.GeneralGameDetailsUpdatedEventDto ToDto(GeneralGameDetailsUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.GeneralGameDetailsUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameDetails = ToDto(model.GameDetails),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Options is mapped through its own overload; this method adds only the common event
        /// fields around it.
        /// </summary>
        private static DataContracts.Events.LicenseOptionsSetEventDto ToDto(LicenseOptionsSetEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.LicenseOptionsSetEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Options = ToDto(model.Options),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Each official is converted one by one and gathered into an array. A null Officials list
        /// gives a null array, while an empty list gives an empty array.
        /// </summary>
        private static DataContracts.Events.OfficialsUpdatedEventDto ToDto(OfficialsUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.OfficialsUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Officials = model.Officials?.Select(x => ToDto(x)).ToArray(),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// The operating mode value is translated by its own ToDto overload rather than cast
        /// directly.
        /// </summary>
        private static DataContracts.Events.OperatingModeUpdatedEventDto ToDto(OperatingModeUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.OperatingModeUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                OperatingMode = ToDto(model.OperatingMode),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Team id goes through its own overload. Each on-court player id is explicitly cast to
        /// long, so for example an id of 42 is sent as 42L.
        /// </summary>
        private static DataContracts.Events.PlayersOnCourtChangedEventDto ToDto(PlayersOnCourtChangedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.PlayersOnCourtChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TeamId = ToDto(model.TeamId),
                PlayerOnCourtIds = model.PlayerOnCourtIds?.Select(x => (long)x).ToArray(),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Beyond the shared UtcEventTime, this event carries its own TimeActualUtc and GameTime.
        /// Both are copied unchanged next to the translated arrow value.
        /// </summary>
        private static DataContracts.Events.PossessionArrowChangedEventDto ToDto(PossessionArrowChangedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.PossessionArrowChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TimeActualUtc = model.TimeActualUtc,
                GameTime = model.GameTime,
                PossessionArrow = ToDto(model.PossessionArrow),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Both ActionTime and Status are nested objects or values that need their own overloads.
        /// Neither is null-checked here.
        /// </summary>
        private static DataContracts.Events.ScoreStatusChangedEventDto ToDto(ScoreStatusChangedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.ScoreStatusChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                ActionTime = ToDto(model.ActionTime),
                Status = ToDto(model.Status),
            };
            
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Each team's list is converted on its own with a null-conditional, so one team can come
        /// out null while the other is an array. The number of ids is not checked, so a list of any
        /// length passes through.
        /// </summary>
        private static DataContracts.Events.StartingFiveEditedEventDto ToDto(StartingFiveEditedEvent model)
        {
            if (model == null)return null;

            var dto = new DataContracts.Events.StartingFiveEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1StartingFive  = model.Team1StartingFive?.Select(x => (long)x).ToArray(),
                Team2StartingFive  = model.Team2StartingFive?.Select(x => (long)x).ToArray()
            };
            
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        
        /// <summary>
        /// This overload maps the same way as the edited variant, field for field. Only the event
        /// and DTO types differ, so a change to one usually needs the same change in the other.
        /// </summary>
        private static DataContracts.Events.StartingFiveUpdatedEventDto ToDto(StartingFiveUpdatedEvent model)
        {
            if (model == null)return null;
            
            var dto = new DataContracts.Events.StartingFiveUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1StartingFive  = model.Team1StartingFive?.Select(x => (long)x).ToArray(),
                Team2StartingFive  = model.Team2StartingFive?.Select(x => (long)x).ToArray()
            };
            
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// The Select takes a method group, not a lambda. Overload resolution picks the ToDto that
        /// matches the element type, as the lambdas elsewhere do.
        /// </summary>
        private static DataContracts.Events.StatisticiansUpdatedEventDto ToDto(StatisticiansUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.StatisticiansUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Statisticians = model.Statisticians?.Select(ToDto).ToArray(),
            };

            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// The two teams' bench locations are translated by the same overload, one at a time.
        /// </summary>
        private static DataContracts.Events.TeamBenchLocationUpdatedEventDto ToDto(TeamBenchLocationUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.TeamBenchLocationUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1BenchLocation = ToDto(model.Team1BenchLocation),
                Team2BenchLocation = ToDto(model.Team2BenchLocation),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// TeamId and TeamInfo are both delegated, so this method only adds the common fields and
        /// the metadata.
        /// </summary>
        private static DataContracts.Events.TeamGeneralInfoUpdatedEventDto ToDto(TeamGeneralInfoUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.TeamGeneralInfoUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TeamId = ToDto(model.TeamId),
                TeamInfo = ToDto(model.TeamInfo),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Members become a DTO array through the element overload. A null Members list stays null.
        /// </summary>
        private static DataContracts.Events.TeamMembersUpdatedEventDto ToDto(TeamMembersUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.TeamMembersUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TeamId = ToDto(model.TeamId),
                Members = model.Members?.Select(x => ToDto(x)).ToArray(),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Besides the team id and the player list, the shirt set is translated too. All three use
        /// overloads chosen by their type.
        /// </summary>
        private static DataContracts.Events.TeamPlayersUpdatedEventDto ToDto(TeamPlayersUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.TeamPlayersUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                TeamId = ToDto(model.TeamId),
                ShirtSet = ToDto(model.ShirtSet),
                Players = model.Players?.Select(x => ToDto(x)).ToArray(),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Shooting directions for team 1 and team 2 are mapped by the same overload, so both sides
        /// share one translation rule.
        /// </summary>
        private static DataContracts.Events.TeamShootingDirectionUpdatedEventDto ToDto(TeamShootingDirectionUpdatedEvent model)
        {
            if (model == null) return null;
            var dto = new DataContracts.Events.TeamShootingDirectionUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1ShootingDirection = ToDto(model.Team1ShootingDirection),
                Team2ShootingDirection = ToDto(model.Team2ShootingDirection),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Maps a gender transfer value back to the domain. Each named GenderDto member has its own
        /// case; any other value, such as an undefined number cast to the enum, throws instead of
        /// falling back to Unspecified.
        /// </summary>
        private static B.Events.Gender ToModel(DataContracts.Events.GenderDto dto)
        {
            switch (dto)
            {
                case DataContracts.Events.GenderDto.Unspecified:
                    return B.Events.Gender.Unspecified;
                case DataContracts.Events.GenderDto.Male:
                    return B.Events.Gender.Male;
                case DataContracts.Events.GenderDto.Female:
                    return B.Events.Gender.Female;
                default:
                    // The message names the enum type and shows the raw value. Casting 7 to
                    // GenderDto, for example, gives an exception whose message ends with ": 7."
                    throw new NotSupportedException($"Specified {nameof(DataContracts.Events.GenderDto)} value is not supported: {dto}.");
            }
        }
    }
}
