/*
 * Converts each turnover event data contract into its matching domain event. Each overload returns
 * null for null input. Otherwise it builds the event from the fixture id, UTC event time, game
 * action id and its own fields, copies SequenceNo, then passes both objects to SetEventMetadata.
 * Nested values such as game time, team, location and turnover type go through other ToModel
 * overloads, chosen by argument type.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator
    {
        private static TurnoverAllocatedEvent ToModel(TurnoverAllocatedEventDto dto)
        {
            if (dto == null)
                return null;

            // An allocation carries only the player beyond the shared identifying fields, cast to
            // int? for the constructor.
            var model = new TurnoverAllocatedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, (int?)dto.PlayerId)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static TurnoverEditedEvent ToModel(TurnoverEditedEventDto dto)
        {
            if (dto == null)
                return null;

            // An edit carries the full set of turnover fields, each nested one converted by its
            // own overload.
            var model = new TurnoverEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId,
                ToModel(dto.GameTime), ToModel(dto.TeamId), (int?)dto.PlayerId,
                ToModel(dto.Location), ToModel(dto.TurnoverType))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static TurnoverInsertedEvent ToModel(TurnoverInsertedEventDto dto)
        {
            if (dto == null)
                return null;

            // Unlike an edit, an insert also takes a position, converted by its own overload ahead
            // of the game time.
            var model = new TurnoverInsertedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId,
                ToModel(dto.Position),
                ToModel(dto.GameTime), ToModel(dto.TeamId), (int?)dto.PlayerId, ToModel(dto.Location), ToModel(dto.TurnoverType))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static TurnoverRegisteredEvent ToModel(TurnoverRegisteredEventDto dto)
        {
            if (dto == null)
                return null;

            // A registration has no player or turnover type; only game time, team and location are
            // converted.
            var model = new TurnoverRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId,
                ToModel(dto.GameTime), ToModel(dto.TeamId), ToModel(dto.Location))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, model);
            return model;
        }

        private static TurnoverTypeAssignedEvent ToModel(TurnoverTypeAssignedEventDto dto)
        {
            if (dto == null)
                return null;

            // Only the turnover type is converted here.
            var model = new TurnoverTypeAssignedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.TurnoverType))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, model);
            return model;
        }
    }
}
