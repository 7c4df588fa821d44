/*
 * Converts basketball shot, rebound, assist, block and free-throw events between domain event
 * objects and their DTOs, plus the player-substitution value that goes with them. Each conversion
 * is a static overload picked by the compile-time parameter type. Each event overload returns null
 * for a null input, copies the flat fields, and hands nested values such as game time, team id,
 * location, shot type and position to other ToDto or ToModel overloads. It then finishes by
 * calling SetEventDtoMetadata or SetEventMetadata on the new object. Only the free-throw-result
 * and rebound events are converted toward DTOs here; every other event here is converted only
 * toward the model.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    using System;
    using DataContracts.Events.Shots;
    using DataContracts.Events.Substitutions;
    using Domain.Events.Shots;
    using Domain.Events.Substitutions;
    using QuadeTra.LiveStats.Domain.Events;
    using LiveStats.Core.Translators;
    using LiveStats.DataContracts.Events;
    using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        #region To Dto

        /// <summary>
        /// Builds the wire form of a free-throw result change from five plain properties. No nested
        /// values need converting, so no other overload is called before the metadata step.
        /// </summary>
        private static FreeThrowResultUpdatedEventDto ToDto(FreeThrowResultUpdatedEvent model)
        {
            // A null event gives a null DTO instead of an exception, so a caller can pass an
            // absent event straight through.
            if (model == null) return null;
            var dto = new FreeThrowResultUpdatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                Succeeded = model.Succeeded
            };
            // Metadata is applied only after every payload property is set, so the DTO is complete
            // when it is returned.
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// GameTime and TeamId go through their own ToDto overloads, because the DTO holds its own
        /// representation of them. ShotId and PlayerId are copied as they are.
        /// </summary>
        private static ReboundEditedEventDto ToDto(ReboundEditedEvent model)
        {
            if (model == null) return null;
            var dto = new ReboundEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                ShotId = model.ShotId,
                TeamId = ToDto(model.TeamId),
                PlayerId = model.PlayerId
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }


        /// <summary>
        /// Takes the same path as the edited rebound: game time and team id are converted, and shot
        /// id and player id are copied. The two DTOs are filled from the same eight properties.
        /// </summary>
        private static ReboundRegisteredEventDto ToDto(ReboundRegisteredEvent model)
        {
            if (model == null) return null;
            var dto = new ReboundRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                ShotId = model.ShotId,
                TeamId = ToDto(model.TeamId),
                PlayerId = model.PlayerId
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Unlike the event overloads, this one has no null guard. It reads model.SubstitutionId at
        /// once, so the caller must pass a non-null substitution.
        /// </summary>
        private static PlayerSubstitutionDto ToDto(PlayerSubstitution model)
        {
            // Type is converted through its own ToDto overload, and the two ids are copied
            // directly. No metadata call follows, because this is a value nested inside an event
            // and not an event itself.
            return new PlayerSubstitutionDto
            {
                SubstitutionId = model.SubstitutionId,
                Type = ToDto(model.Type),
                PlayerId = model.PlayerId
            };
        }

        #endregion

        #region To Model

        private static AssistEditedEvent ToModel(AssistEditedEventDto dto)
        {
            if (dto == null) return null;
            // The constructor receives fixture, time, action id and player. SequenceNo is assigned
            // in the object initializer, which runs after the constructor and before
            // SetEventMetadata.
            var model = new AssistEditedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    dto.PlayerId) { SequenceNo = dto.SequenceNo };
            // Each ToModel overload ends with this call after construction, so the metadata step
            // sees an event whose payload and SequenceNo are already set.
            SetEventMetadata(dto, model);
            return model;
        }

        private static AssistRegisteredEvent ToModel(AssistRegisteredEventDto dto)
        {
            if (dto == null) return null;
            // The registered assist links to its shot through dto.ShotId, which the edited assist
            // does not carry.
            var model = new AssistRegisteredEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    dto.ShotId,
                    dto.PlayerId) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static BlockEditedEvent ToModel(BlockEditedEventDto dto)
        {
            if (dto == null) return null;
            var model = new BlockEditedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    dto.PlayerId) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static BlockRegisteredEvent ToModel(BlockRegisteredEventDto dto)
        {
            if (dto == null) return null;
            // The registered block links to its shot through dto.FieldGoalId, not a ShotId, and
            // passes it just before the player.
            var model = new BlockRegisteredEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    dto.FieldGoalId,
                    dto.PlayerId) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FieldGoalAllocatedToPlayerEvent ToModel(FieldGoalAllocatedToPlayerEventDto dto)
        {
            if (dto == null) return null;
            var model = new FieldGoalAllocatedToPlayerEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    dto.PlayerId) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }


        private static FieldGoalEditedEvent ToModel(FieldGoalEditedEventDto dto)
        {
            if (dto == null) return null;
            // The arguments bind by position, so their order must follow this constructor's
            // parameter list. Here PlayerId comes right after TeamId and before Succeeded,
            // IsFastBreak, Location and ShotType. FieldGoalInsertedEvent below takes the same
            // values in a different order.
            var model = new FieldGoalEditedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.GameTime),
                    ToModel(dto.TeamId),
                    dto.PlayerId,
                    dto.Succeeded,
                    dto.IsFastBreak,
                    ToModel(dto.Location),
                    ToModel(dto.ShotType),
                    dto.SecondChancePoints,
                    dto.PointsFromTurnover) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FieldGoalInsertedEvent ToModel(FieldGoalInsertedEventDto dto)
        {
            if (dto == null) return null;
            // Adds a converted Position after GameActionId. Its order is Succeeded, Location,
            // PlayerId, ShotType, SecondChancePoints, IsFastBreak, PointsFromTurnover, which
            // differs from the edited field goal above, so copy these lists by parameter name and
            // not by shape.
            var model = new FieldGoalInsertedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.Position),
                    ToModel(dto.GameTime),
                    ToModel(dto.TeamId),
                    dto.Succeeded,
                    ToModel(dto.Location),
                    dto.PlayerId,
                    ToModel(dto.ShotType),
                    dto.SecondChancePoints,
                    dto.IsFastBreak,
                    dto.PointsFromTurnover) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FieldGoalRegisteredEvent ToModel(FieldGoalRegisteredEventDto dto)
        {
            if (dto == null) return null;
            // Takes no player or shot type. The fast-break flag comes from dto.FastBreakSuggested
            // rather than an IsFastBreak property.
            var model = new FieldGoalRegisteredEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.GameTime),
                    ToModel(dto.TeamId),
                    dto.Succeeded,
                    ToModel(dto.Location),
                    dto.SecondChancePoints,
                    dto.FastBreakSuggested,
                    dto.PointsFromTurnover
                    ) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FieldGoalShotTypeAssignedEvent ToModel(FieldGoalShotTypeAssignedEventDto dto)
        { 
            if (dto == null) return null;
            // Carries only the shot type and fast-break flag on top of the common fixture, time
            // and action id.
            var model = new FieldGoalShotTypeAssignedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.ShotType),
                    dto.IsFastBreak) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FreeThrowAutoReboundRegisteredEvent ToModel(FreeThrowAutoReboundRegisteredEventDto dto)
        {
            if (dto == null) return null;
            // Needs only the free throw it refers to, dto.FreeThrowId, besides the common fields.
            // There is no game time, team or player.
            var model = new FreeThrowAutoReboundRegisteredEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    dto.FreeThrowId) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FreeThrowEditedEvent ToModel(FreeThrowEditedEventDto dto)
        {
            if (dto == null) return null;
            // Ties the free throw to its foul and its place in the shot sequence through FoulId,
            // SequenceLength and ShotSequenceNo. This SequenceNo-like data is separate from the
            // event's own SequenceNo set in the initializer. The trailing order is SetId,
            // SecondChancePoints, PointsFromTurnover, IsFastBreak.
            var model = new FreeThrowEditedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.GameTime),
                    dto.FoulId,
                    dto.SequenceLength,
                    dto.ShotSequenceNo,
                    ToModel(dto.TeamId),
                    dto.PlayerId,
                    dto.Succeeded,
                    dto.SetId,
                    dto.SecondChancePoints,
                    dto.PointsFromTurnover,
                    dto.IsFastBreak) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FreeThrowInsertedEvent ToModel(FreeThrowInsertedEventDto dto)
        {
            if (dto == null) return null;
            // Adds a converted Position after GameActionId, like the inserted field goal. Its
            // trailing order is SecondChancePoints, IsFastBreak, SetId, PointsFromTurnover, which
            // differs from the edited and registered free throws.
            var model = new FreeThrowInsertedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.Position),
                    ToModel(dto.GameTime),
                    dto.FoulId,
                    dto.SequenceLength,
                    dto.ShotSequenceNo,
                    ToModel(dto.TeamId),
                    dto.PlayerId,
                    dto.Succeeded,
                    dto.SecondChancePoints,
                    dto.IsFastBreak,
                    dto.SetId,
                    dto.PointsFromTurnover) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FreeThrowRegisteredEvent ToModel(FreeThrowRegisteredEventDto dto)
        {
            if (dto == null) return null;
            // Uses the same argument list and order as FreeThrowEditedEvent, with nothing
            // converted other than game time and team id.
            var model = new FreeThrowRegisteredEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.GameTime),
                    dto.FoulId,
                    dto.SequenceLength,
                    dto.ShotSequenceNo,
                    ToModel(dto.TeamId),
                    dto.PlayerId,
                    dto.Succeeded,
                    dto.SetId,
                    dto.SecondChancePoints,
                    dto.PointsFromTurnover,
                    dto.IsFastBreak) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static FreeThrowResultUpdatedEvent ToModel(FreeThrowResultUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // The inverse of the free-throw-result ToDto above. Only Succeeded is carried besides
            // the common fields, and SequenceNo is restored in the initializer.
            var model = new FreeThrowResultUpdatedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    dto.Succeeded) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static ReboundEditedEvent ToModel(ReboundEditedEventDto dto)
        {
            if (dto == null) return null;
            // The inverse of the edited-rebound ToDto. GameTime and TeamId go back through
            // ToModel, and the positional order is game time, shot, team, player.
            var model = new ReboundEditedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.GameTime),
                    dto.ShotId,
                    ToModel(dto.TeamId),
                    dto.PlayerId) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        private static ReboundRegisteredEvent ToModel(ReboundRegisteredEventDto dto)
        {
            if (dto == null) return null;
            // Mirrors the edited rebound exactly, so a DTO round-tripped through ToDto and this
            // overload keeps the same eight properties.
            var model = new ReboundRegisteredEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    dto.GameActionId,
                    ToModel(dto.GameTime),
                    dto.ShotId,
                    ToModel(dto.TeamId),
                    dto.PlayerId) { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }
        #endregion
    }
}
