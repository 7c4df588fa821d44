/*
 * Converts basketball shot, free-throw and rebound event DTOs into domain events, and converts
 * substitution-group events and their player substitutions between domain and DTO form. Each event
 * converter returns null for null input and builds its target through a constructor or an object
 * initializer. Nested values such as game time, team id, shot type and position go through other
 * ToModel or ToDto overloads, chosen by argument type. Each converter then passes the source and
 * result to SetEventMetadata or SetEventDtoMetadata. Substitution lists are translated element by
 * element through the PlayerSubstitution overloads.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        private static QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FieldGoalShotTypeAssignedEvent ToModel(QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.FieldGoalShotTypeAssignedEventDto dto)
        {
            // A null DTO maps to null instead of throwing; the same guard opens each event
            // converter in this partial class.
            if (dto == null) return null;

            // Constructor arguments are positional, so their order must follow the domain
            // constructor; ShotType is converted by another ToModel overload picked by its type.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FieldGoalShotTypeAssignedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId,
                ToModel(dto.ShotType), dto.IsFastBreak);
            // SequenceNo is not among the constructor parameters, so it is copied separately;
            // without this line the domain event keeps whatever sequence number its constructor
            // gives it.
            result.SequenceNo = dto.SequenceNo;

            // Metadata is copied last, once the event is fully built, by the helper shared by the
            // DTO-to-domain translations here.
            SetEventMetadata(dto, result);

            return result;
        }

        private static QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowAutoReboundRegisteredEvent ToModel(QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.FreeThrowAutoReboundRegisteredEventDto dto)
        {
            if (dto == null) return null;

            // Besides the common identifiers, only FreeThrowId is carried over.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowAutoReboundRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.FreeThrowId);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }

        private static QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowEditedEvent ToModel(QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.FreeThrowEditedEventDto dto)
        {
            if (dto == null) return null;

            // PlayerId is converted with a plain int cast, while the inserted free throw and both
            // rebound translations use int?, which can carry null.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId,
                ToModel(dto.GameTime), dto.FoulId, dto.SequenceLength, dto.ShotSequenceNo, ToModel(dto.TeamId), (int)dto.PlayerId, dto.Succeeded, dto.SetId,
                dto.SecondChancePoints, dto.PointsFromTurnover, dto.IsFastBreak);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }

        // FreeThrowInsertedEvent, FreeThrowRegisteredEvent
        private static QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowInsertedEvent ToModel(QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.FreeThrowInsertedEventDto dto)
        {
            if (dto == null) return null;

            // Argument order differs from the edited and registered free-throw constructors: here
            // SecondChancePoints and IsFastBreak come before SetId and PointsFromTurnover, so
            // match these argument lists by name, not by position.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowInsertedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId,
                ToModel(dto.Position), ToModel(dto.GameTime), dto.FoulId, dto.SequenceLength, dto.ShotSequenceNo, ToModel(dto.TeamId), (int?)dto.PlayerId,
                dto.Succeeded, dto.SecondChancePoints, dto.IsFastBreak, dto.SetId, dto.PointsFromTurnover);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }

        private static QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowRegisteredEvent ToModel(QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.FreeThrowRegisteredEventDto dto)
        {
            if (dto == null) return null;

            // Same fields and order as the edited free throw, built as a registered event instead.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId,
                ToModel(dto.GameTime), dto.FoulId, dto.SequenceLength, dto.ShotSequenceNo, ToModel(dto.TeamId), (int)dto.PlayerId,
                dto.Succeeded, dto.SetId, dto.SecondChancePoints, dto.PointsFromTurnover, dto.IsFastBreak);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }

        private static QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowResultUpdatedEvent ToModel(QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.FreeThrowResultUpdatedEventDto dto)
        {
            if (dto == null) return null;

            // Besides the common identifiers, only the Succeeded flag is carried.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Shots.FreeThrowResultUpdatedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId,
                dto.Succeeded);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }

        private static QuadeTra.LiveStats.Basketball.Domain.Events.Shots.ReboundEditedEvent ToModel(QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.ReboundEditedEventDto dto)
        {
            if (dto == null) return null;

            // The rebound refers to its shot through ShotId; PlayerId goes through int?, so a
            // rebound without a player stays null.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Shots.ReboundEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime),
                dto.ShotId, ToModel(dto.TeamId), (int?)dto.PlayerId, dto.IsDeadBall);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }

        private static QuadeTra.LiveStats.Basketball.Domain.Events.Shots.ReboundRegisteredEvent ToModel(QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.ReboundRegisteredEventDto dto)
        {
            if (dto == null) return null;

            // Unlike the edited rebound, the registered one also takes IsAddedBySystem as its last
            // argument.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Shots.ReboundRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime),
                dto.ShotId, ToModel(dto.TeamId), (int?)dto.PlayerId, dto.IsDeadBall, dto.IsAddedBySystem);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }

        /// <summary>
        /// Called for each element of the substitution lists below; there is no null guard, so a
        /// null entry in a list raises NullReferenceException.
        /// </summary>
        private static QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions.PlayerSubstitutionDto ToDto(PlayerSubstitution model)
        {
            return new QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions.PlayerSubstitutionDto
            {
                SubstitutionId = model.SubstitutionId,
                Type = ToDto(model.Type),
                PlayerId = model.PlayerId,
            };
        }

        private static SubstitutionGroupEditedEventDto ToDto(SubstitutionGroupEditedEvent model)
        {
            if (model == null) return null;

            // Each list uses ?., so a null list stays null while an empty list becomes an empty
            // array; for example, two modified and one added substitution give arrays of length
            // two and one. DeletedSubstitutionIds is copied into a new array the same way.
            var result = new SubstitutionGroupEditedEventDto
            {
               FixtureId = model.FixtureId,
               SequenceNo = model.SequenceNo,
               UtcEventTime = model.UtcEventTime,
               SubstitutionGroupId = model.SubstitutionGroupId,
               TeamId = ToDto(model.TeamId),
               GameTime = ToDto(model.GameTime),
               ModifiedSubstitutions = model.ModifiedSubstitutions?.Select(ToDto).ToArray(),
               AddedSubstitutions = model.AddedSubstitutions?.Select(ToDto).ToArray(),
               DeletedSubstitutionIds = model.DeletedSubstitutionIds?.ToArray()
            };

            // Runs after the initializer so the DTO fields are set before the metadata helper sees
            // the result; it is the DTO-direction counterpart of SetEventMetadata.
            SetEventDtoMetadata(model, result);

            return result;
        }

        private static SubstitutionGroupInsertedEventDto ToDto(SubstitutionGroupInsertedEvent model)
        {
            if (model == null) return null;

            // Inserted groups carry a Position and a NextSubstitutionGroupId, which the registered
            // group translation does not set.
            var result = new SubstitutionGroupInsertedEventDto
            {
               FixtureId = model.FixtureId,
               SequenceNo = model.SequenceNo,
               UtcEventTime = model.UtcEventTime,
               Position = ToDto(model.Position),
               GameTime = ToDto(model.GameTime),
               TeamId = ToDto(model.TeamId),
               SubstitutionGroupId = model.SubstitutionGroupId,
               NextSubstitutionGroupId = model.NextSubstitutionGroupId,
               PlayerSubstitutions = model.PlayerSubstitutions?.Select(x => ToDto(x)).ToArray()
            };

            SetEventDtoMetadata(model, result);

            return result;
        }

        private static SubstitutionGroupRegisteredEventDto ToDto(SubstitutionGroupRegisteredEvent model)
        {
            if (model == null) return null;

            // Same mapping as the inserted group minus Position and NextSubstitutionGroupId.
            var result = new SubstitutionGroupRegisteredEventDto
            {
               FixtureId = model.FixtureId,
               SequenceNo = model.SequenceNo,
               UtcEventTime = model.UtcEventTime,
               GameTime = ToDto(model.GameTime),
               TeamId = ToDto(model.TeamId),
               SubstitutionGroupId = model.SubstitutionGroupId,
               PlayerSubstitutions = model.PlayerSubstitutions?.Select(x => ToDto(x)).ToArray()
            };

            SetEventDtoMetadata(model, result);

            return result;
        }

        /// <summary>
        /// No null guard, so dto must be non-null; PlayerId is cast to int, so each substitution
        /// needs a player id that converts to int.
        /// </summary>
        private static QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions.PlayerSubstitution ToModel(PlayerSubstitutionDto dto) {
            return new QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions.PlayerSubstitution(dto.SubstitutionId, ToModel(dto.Type), (int)dto.PlayerId);
        }

        private static QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions.SubstitutionGroupEditedEvent ToModel(SubstitutionGroupEditedEventDto dto) {
            if (dto == null) return null;

            // Modified and added substitutions are passed as deferred Select queries without
            // ToArray. ToModel therefore runs again, creating new PlayerSubstitution objects, each
            // time the domain event enumerates them. DeletedSubstitutionIds is passed on as
            // received.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions.SubstitutionGroupEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.SubstitutionGroupId,
                ToModel(dto.TeamId), ToModel(dto.GameTime), dto.ModifiedSubstitutions?.Select(x => ToModel(x)), dto.AddedSubstitutions?.Select(x => ToModel(x)),
                dto.DeletedSubstitutionIds);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }

        private static QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions.SubstitutionGroupInsertedEvent ToModel(SubstitutionGroupInsertedEventDto dto)
        {
            if (dto == null) return null;

            // Unlike the edited translation, the player substitutions are materialized into an
            // array here, so the conversion runs once and the domain event receives fixed
            // instances.
            var result = new QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions.SubstitutionGroupInsertedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.Position),
               ToModel(dto.GameTime), ToModel(dto.TeamId), dto.SubstitutionGroupId, dto.PlayerSubstitutions?.Select(x => ToModel(x)).ToArray(),
               dto.NextSubstitutionGroupId);
            result.SequenceNo = dto.SequenceNo;

            SetEventMetadata(dto, result);

            return result;
        }
    }
}
