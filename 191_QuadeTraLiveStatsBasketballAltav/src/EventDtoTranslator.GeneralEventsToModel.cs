/*
 * Converts basketball event data-transfer objects into their domain event counterparts, and
 * converts clock state and clock-adjusted events the other way. Every converter follows the same
 * path: return null for null input, build the target through its constructor or an object
 * initializer, copy the sequence number, then hand both objects to a shared metadata helper.
 * Nested values such as locations, rules, team ids and people go through further overloaded
 * ToModel or ToDto calls. The converters keep no state of their own, so they can be called in any
 * order.
 */
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using System.Linq;
using dataContract = QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using dataContractEvents = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using domain = QuadeTra.LiveStats.Basketball.Altavel.Domain;
using domainEvents = QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Rebuilds a location-change event; the new location goes through its own ToModel overload
        /// before the constructor sees it.
        /// </summary>
        private static domainEvents.GameActionFieldLocationModifiedEvent ToModel(dataContractEvents.GameActionFieldLocationModifiedEventDto dto)
        {
            // A null DTO gives a null event, so callers can pass optional events through without
            // checking first.
            if (dto == null) return null;
            // SequenceNo is not a constructor argument, so the initializer assigns it after the
            // constructor has run.
            var instance = new domainEvents.GameActionFieldLocationModifiedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.GameActionId, ToModel(dto.Location))
            {
                SequenceNo = dto.SequenceNo
            };
            // Metadata is copied only once the instance is fully built, so the helper receives a
            // complete domain event.
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// A removal carries only the id of the game action it removes, plus the common fixture and
        /// time fields.
        /// </summary>
        private static domainEvents.GameActionRemovedEvent ToModel(dataContractEvents.GameActionRemovedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.GameActionRemovedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.GameActionId)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// The new game-clock time is passed through unchanged, with no conversion step.
        /// </summary>
        private static domainEvents.GameActionTimeModifiedEvent ToModel(dataContractEvents.GameActionTimeModifiedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.GameActionTimeModifiedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.GameActionId,
                dto.GameClockTime)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Rebuilds a reorder of game actions: the moved event ids, the event they go after, and
        /// the user who moved them.
        /// </summary>
        private static domainEvents.GameActionsMovedEvent ToModel(dataContractEvents.GameActionsMovedEventDto dto)
        {
            if (dto == null) return null;
            // The ?. operator keeps a null id list null instead of throwing. A list holding two
            // ids becomes a two-element array.
            var instance = new domainEvents.GameActionsMovedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.TargetEventIdToInsertAfter,
                dto.GameEventIds?.ToArray(),
                dto.MovedByUser)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// The rules payload is converted by its own ToModel overload before the event is built.
        /// </summary>
        private static domainEvents.GameRulesUpdatedEvent ToModel(dataContractEvents.GameRulesUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.GameRulesUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.GameRules))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// The general game details are converted by a nested ToModel call; the rest of the event
        /// is copied field for field.
        /// </summary>
        private static domainEvents.GeneralGameDetailsUpdatedEvent ToModel(dataContractEvents.GeneralGameDetailsUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.GeneralGameDetailsUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.GameDetails))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// The licence options payload goes through its own ToModel overload.
        /// </summary>
        private static domainEvents.LicenseOptionsSetEvent ToModel(dataContractEvents.LicenseOptionsSetEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.LicenseOptionsSetEvent(
                dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.Options))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        private static domainEvents.OfficialsUpdatedEvent ToModel(dataContractEvents.OfficialsUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // The lambda lets overload resolution pick ToModel by each element's type. ToArray
            // runs the conversion once, so the event holds finished objects and not a deferred
            // query.
            var instance = new domainEvents.OfficialsUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.Officials?.Select(x => ToModel(x)).ToArray())
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// The operating mode is converted by a nested ToModel call before construction.
        /// </summary>
        private static domainEvents.OperatingModeUpdatedEvent ToModel(dataContractEvents.OperatingModeUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.OperatingModeUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.OperatingMode))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        private static domainEvents.PlayersOnCourtChangedEvent ToModel(dataContractEvents.PlayersOnCourtChangedEventDto dto)
        {
            if (dto == null) return null;
            // The team id is converted, but PlayerOnCourtIds is passed as the same reference, with
            // no array conversion.
            var instance = new domainEvents.PlayersOnCourtChangedEvent(
                dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.TeamId),
                dto.PlayerOnCourtIds)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Carries both an actual UTC time and a game time, beside the converted arrow state.
        /// </summary>
        private static domainEvents.PossessionArrowChangedEvent ToModel(dataContractEvents.PossessionArrowChangedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.PossessionArrowChangedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.TimeActualUtc,
                dto.GameTime,
                ToModel(dto.PossessionArrow))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// The action time and the status each go through their own ToModel overload.
        /// </summary>
        private static domainEvents.ScoreStatusChangedEvent ToModel(dataContractEvents.ScoreStatusChangedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.ScoreStatusChangedEvent(
                dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.ActionTime),
                ToModel(dto.Status))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Edited and updated starting-five events have the same shape. Each team's list becomes an
        /// array, or stays null when it is missing.
        /// </summary>
        private static domainEvents.StartingFiveEditedEvent ToModel(dataContractEvents.StartingFiveEditedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.StartingFiveEditedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.Team1StartingFive?.ToArray(),
                dto.Team2StartingFive?.ToArray())
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Same conversion as the edited variant, but it produces the updated event type.
        /// </summary>
        private static domainEvents.StartingFiveUpdatedEvent ToModel(dataContractEvents.StartingFiveUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.StartingFiveUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.Team1StartingFive?.ToArray(),
                dto.Team2StartingFive?.ToArray())
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        private static domainEvents.StatisticiansUpdatedEvent ToModel(dataContractEvents.StatisticiansUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // Spelling out both type arguments picks the StatisticianInfoDto overload from the
            // ToModel method group, which the compiler could not infer from the group alone. No
            // ToArray follows, so the sequence stays deferred and each enumeration converts the
            // elements again.
            var instance = new domainEvents.StatisticiansUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime,
                dto.Statisticians?.Select<dataContractEvents.StatisticianInfoDto, domainEvents.StatisticianInfo>(ToModel))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Both teams' bench locations are converted separately, team 1 first, matching the
        /// constructor's parameter order.
        /// </summary>
        private static domainEvents.TeamBenchLocationUpdatedEvent ToModel(dataContractEvents.TeamBenchLocationUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.TeamBenchLocationUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.Team1BenchLocation),
                ToModel(dto.Team2BenchLocation))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Both the team id and the team info are converted by nested ToModel calls.
        /// </summary>
        private static domainEvents.TeamGeneralInfoUpdatedEvent ToModel(dataContractEvents.TeamGeneralInfoUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.TeamGeneralInfoUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime, ToModel(dto.TeamId), ToModel(dto.TeamInfo))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Each member is converted through the lambda and collected into an array; a null member
        /// list stays null.
        /// </summary>
        private static domainEvents.TeamMembersUpdatedEvent ToModel(dataContractEvents.TeamMembersUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.TeamMembersUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime, ToModel(dto.TeamId),
                dto.Members?.Select(x => ToModel(x)).ToArray())
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Players follow the same pattern as members: convert each one, then collect them into an
        /// array, or keep null.
        /// </summary>
        private static domainEvents.TeamPlayersUpdatedEvent ToModel(dataContractEvents.TeamPlayersUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.TeamPlayersUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime, ToModel(dto.TeamId),
                dto.Players?.Select(x => ToModel(x)).ToArray())
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }

        /// <summary>
        /// Each team's shooting direction is converted on its own and passed in team 1, team 2
        /// order.
        /// </summary>
        private static domainEvents.TeamShootingDirectionUpdatedEvent ToModel(dataContractEvents.TeamShootingDirectionUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var instance = new domainEvents.TeamShootingDirectionUpdatedEvent(
                dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.Team1ShootingDirection),
                ToModel(dto.Team2ShootingDirection))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, instance);
            return instance;
        }


        /// <summary>
        /// Converts in the other direction, domain to DTO. It copies the timestamp, remaining time
        /// and running flag as they are.
        /// </summary>
        private static dataContractEvents.Clock.ClockStateDto ToDto(domainEvents.Clock.ClockState model)
        {
            if (model == null) return null;
            return new dataContractEvents.Clock.ClockStateDto { TimeStampUtc = model.TimeStampUtc, RemainingTime = model.RemainingTime, IsRunning = model.IsRunning };
        }

        /// <summary>
        /// Builds the DTO entirely in an object initializer, so SequenceNo is set along with the
        /// other fields rather than afterwards.
        /// </summary>
        private static dataContractEvents.Clock.ClockAdjustedEventDto ToDto(domainEvents.Clock.ClockAdjustedEvent model)
        {
            if (model == null) return null;
            var instance = new dataContractEvents.Clock.ClockAdjustedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                ClockStateAfterAdjustment = ToDto(model.ClockStateAfterAdjustment),
                Adjustment = model.Adjustment
            };
            // Uses the DTO-side metadata helper, the mirror of SetEventMetadata, after every field
            // has been assigned.
            SetEventDtoMetadata(model, instance);
            return instance;
        }
    }
}
