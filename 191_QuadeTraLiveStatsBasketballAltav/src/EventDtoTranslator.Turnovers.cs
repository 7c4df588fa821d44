/*
 * Converts basketball timeout, steal and turnover events between domain event objects and their
 * data-contract DTOs, as one part of the partial EventDtoTranslator. Each method returns null for
 * a null input. Otherwise it builds the target from the source's fixture, event time and game
 * action, copies SequenceNo and converts any nested values through other ToModel or ToDto
 * overloads. Last, it passes source and target to a metadata helper before returning. Domain
 * events get their data through constructor arguments, while DTOs are filled through property
 * initializers. All overloads share the names ToModel and ToDto, so the compiler picks one from
 * the argument's static type.
 */
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using ModelBase=QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<ModelBase, EventDto> 
    {
        #region Tied to Domain and DTO TimeoutEvents
        /// <summary>
        /// Rebuilds an inserted timeout as a domain event. Unlike the registered timeout, it also
        /// takes a Position and the IsBloodRule and IsCallReview flags, which are passed through
        /// unchanged. Arguments are positional, so their order must follow the constructor's
        /// parameter list exactly.
        /// </summary>
        private static Domain.Events.Timeouts.TimeoutInsertedEvent ToModel(DataContracts.Events.Timeouts.TimeoutInsertedEventDto dto)
        {
            // A null DTO returns null instead of throwing, so callers converting many events must
            // cope with null results.
            if (dto == null) return null;
            // SequenceNo is set in the object initializer, which runs after the constructor,
            // because the constructor does not take it.
            var model = new Domain.Events.Timeouts.TimeoutInsertedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.Position), ToModel(dto.GameTime), ToModel(dto.TimeoutType), ToModel(dto.TeamId), dto.IsBloodRule, dto.IsCallReview)
            {
                SequenceNo = dto.SequenceNo,
            };
            // Metadata is copied only after the event is fully built, with the DTO as source and
            // the new model as target.
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// Same path as the inserted timeout but without Position and the two flags: only game
        /// time, timeout type and team reach the constructor.
        /// </summary>
        private static Domain.Events.Timeouts.TimeoutRegisteredEvent ToModel(DataContracts.Events.Timeouts.TimeoutRegisteredEventDto dto)
        {
            if (dto == null) return null;
            var model = new Domain.Events.Timeouts.TimeoutRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime), ToModel(dto.TimeoutType), ToModel(dto.TeamId))
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        #endregion

        #region Tied to Domain and DTO StealEvents
        /// <summary>
        /// An edited steal carries only the player besides the common fields, with no TurnoverId,
        /// unlike the registered steal below.
        /// </summary>
        private static DataContracts.Events.Turnovers.StealEditedEventDto ToDto(Domain.Events.Turnovers.StealEditedEvent model)
        {
            if (model == null) return null;

            var dto = new DataContracts.Events.Turnovers.StealEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId,
            };
            // The argument order here is model then DTO, the reverse of SetEventMetadata in the
            // ToModel methods, so each helper's own order must be kept.
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// TurnoverId is the only field tying this steal to a turnover. Both this method and its
        /// ToModel counterpart copy it, so dropping it from either side loses the link on a round
        /// trip.
        /// </summary>
        private static DataContracts.Events.Turnovers.StealRegisteredEventDto ToDto(Domain.Events.Turnovers.StealRegisteredEvent model)
        {
            if (model == null) return null;

            var dto = new DataContracts.Events.Turnovers.StealRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                TurnoverId = model.TurnoverId,
                PlayerId = model.PlayerId,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Mirrors the StealEdited ToDto above, so converting a model to DTO and back carries the
        /// same id, time, action, player and sequence values.
        /// </summary>
        private static Domain.Events.Turnovers.StealEditedEvent ToModel(DataContracts.Events.Turnovers.StealEditedEventDto dto)
        {
            if (dto == null) return null;
            var model = new Domain.Events.Turnovers.StealEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.PlayerId)
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static Domain.Events.Turnovers.StealRegisteredEvent ToModel(DataContracts.Events.Turnovers.StealRegisteredEventDto dto)
        {
            if (dto == null) return null;
            // Constructor order is fixture, time, action, turnover, player; TurnoverId precedes
            // PlayerId, and both are passed without conversion.
            var model = new Domain.Events.Turnovers.StealRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.TurnoverId, dto.PlayerId)
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        #endregion

        #region Tied to Domain and DTO TurnoverEvents
        /// <summary>
        /// An allocated turnover carries only PlayerId beyond the common fields, so no nested ToDto
        /// conversions are needed.
        /// </summary>
        private static DataContracts.Events.Turnovers.TurnoverAllocatedEventDto ToDto(Domain.Events.Turnovers.TurnoverAllocatedEvent model)
        {
            if (model == null) return null;

            var dto = new DataContracts.Events.Turnovers.TurnoverAllocatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// An edited turnover carries every turnover field except Position. GameTime, TeamId,
        /// Location and TurnoverType each go through their own ToDto overload, while PlayerId is
        /// copied as is.
        /// </summary>
        private static DataContracts.Events.Turnovers.TurnoverEditedEventDto ToDto(Domain.Events.Turnovers.TurnoverEditedEvent model)
        {
            if (model == null) return null;

            var dto = new DataContracts.Events.Turnovers.TurnoverEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                TeamId = ToDto(model.TeamId),
                PlayerId = model.PlayerId,
                Location = ToDto(model.Location),
                TurnoverType = ToDto(model.TurnoverType),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Same shape as the edited turnover plus Position, which is converted through its own
        /// ToDto overload like the other nested values.
        /// </summary>
        private static DataContracts.Events.Turnovers.TurnoverInsertedEventDto ToDto(Domain.Events.Turnovers.TurnoverInsertedEvent model)
        {
            if (model == null) return null;

            var dto = new DataContracts.Events.Turnovers.TurnoverInsertedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                Position = ToDto(model.Position),
                GameTime = ToDto(model.GameTime),
                TeamId = ToDto(model.TeamId),
                PlayerId = model.PlayerId,
                Location = ToDto(model.Location),
                TurnoverType = ToDto(model.TurnoverType),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// A registered turnover maps game time, team and location only; PlayerId and TurnoverType
        /// are not part of this DTO mapping.
        /// </summary>
        private static DataContracts.Events.Turnovers.TurnoverRegisteredEventDto ToDto(Domain.Events.Turnovers.TurnoverRegisteredEvent model)
        {
            if (model == null) return null;

            var dto = new DataContracts.Events.Turnovers.TurnoverRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                TeamId = ToDto(model.TeamId),
                Location = ToDto(model.Location)
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Carries only TurnoverType beyond the common fields, converted through its ToDto
        /// overload.
        /// </summary>
        private static DataContracts.Events.Turnovers.TurnoverTypeAssignedEventDto ToDto(Domain.Events.Turnovers.TurnoverTypeAssignedEvent model)
        {
            if (model == null) return null;

            var dto = new DataContracts.Events.Turnovers.TurnoverTypeAssignedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                TurnoverType = ToDto(model.TurnoverType),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Inverse of the allocated-turnover ToDto; PlayerId goes straight into the constructor.
        /// </summary>
        private static Domain.Events.Turnovers.TurnoverAllocatedEvent ToModel(DataContracts.Events.Turnovers.TurnoverAllocatedEventDto dto)
        {
            if (dto == null) return null;
            var model = new Domain.Events.Turnovers.TurnoverAllocatedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.PlayerId)
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static Domain.Events.Turnovers.TurnoverEditedEvent ToModel(DataContracts.Events.Turnovers.TurnoverEditedEventDto dto)
        {
            if (dto == null) return null;
            // The constructor expects GameTime, TeamId, PlayerId, Location, TurnoverType in that
            // order, which matches the ToDto initializer here. When adding a field, check the
            // order against the constructor rather than the DTO.
            var model = new Domain.Events.Turnovers.TurnoverEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime), ToModel(dto.TeamId), dto.PlayerId, ToModel(dto.Location), ToModel(dto.TurnoverType))
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static Domain.Events.Turnovers.TurnoverInsertedEvent ToModel(DataContracts.Events.Turnovers.TurnoverInsertedEventDto dto)
        {
            if (dto == null) return null;
            // Position is converted and passed before GameTime, ahead of the arguments shared with
            // the edited turnover.
            var model = new Domain.Events.Turnovers.TurnoverInsertedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.Position), ToModel(dto.GameTime), ToModel(dto.TeamId), dto.PlayerId, ToModel(dto.Location), ToModel(dto.TurnoverType))
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static Domain.Events.Turnovers.TurnoverRegisteredEvent ToModel(DataContracts.Events.Turnovers.TurnoverRegisteredEventDto dto)
        {
            if (dto == null) return null;
            // Passes only converted GameTime, TeamId and Location, matching the fields the
            // registered-turnover ToDto writes.
            var model = new Domain.Events.Turnovers.TurnoverRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime), ToModel(dto.TeamId), ToModel(dto.Location))
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static Domain.Events.Turnovers.TurnoverTypeAssignedEvent ToModel(DataContracts.Events.Turnovers.TurnoverTypeAssignedEventDto dto)
        {
            if (dto == null) return null;
            // Only the turnover type is converted; all other arguments are the common identifying
            // fields.
            var model = new Domain.Events.Turnovers.TurnoverTypeAssignedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.TurnoverType))
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// An offensive-foul turnover references its foul through FoulId alone; it carries no team,
        /// player, location or turnover type.
        /// </summary>
        private static Domain.Events.Turnovers.OffensiveFoulTurnoverRegisteredEvent ToModel(DataContracts.Events.Turnovers.OffensiveFoulTurnoverRegisteredEventDto dto)
        {
            if (dto == null) return null;
            var model = new Domain.Events.Turnovers.OffensiveFoulTurnoverRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.FoulId)
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static DataContracts.Events.Turnovers.OffensiveFoulTurnoverRegisteredEventDto ToDto(Domain.Events.Turnovers.OffensiveFoulTurnoverRegisteredEvent model)
        {
            if (model == null) return null;

            // Mirrors the ToModel above, copying FoulId unchanged so the reference to the foul
            // survives a round trip.
            var dto = new DataContracts.Events.Turnovers.OffensiveFoulTurnoverRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                FoulId=model.FoulId,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        #endregion
    }
}
