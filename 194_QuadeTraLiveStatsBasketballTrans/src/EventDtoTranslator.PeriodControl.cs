/*
 * Converts basketball match-state, period-control and shot-related events between domain models
 * and data-contract DTOs, as one part of a partial translator class. Match-state events go only
 * from DTO to model, period events go both ways, and the assist, block and field-goal events shown
 * go only from model to DTO. Every converter returns null for null input. Each event converter
 * copies the fixture id, event time and sequence number, and builds nested values such as periods,
 * game times and locations through other ToModel or ToDto overloads chosen by parameter type. Once
 * the result object is built, each event converter calls SetEventMetadata or SetEventDtoMetadata
 * to copy the metadata the events share.
 */
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl;
using QuadeTra.LiveStats.Core.Translators;
using DC = QuadeTra.LiveStats.Basketball.DataContracts.Events;
using DomainEvent = QuadeTra.LiveStats.Domain.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<DomainEvent, QuadeTra.LiveStats.DataContracts.Events.EventDto>
    {
        /// <summary>
        /// Builds the model for an interrupted match from its DTO. The interruption reason goes
        /// through its own ToModel overload. A missing PeriodClockTime does not stay null:
        /// GetValueOrDefault turns it into the default value of its type, so the model cannot tell
        /// a missing clock time from a zero one.
        /// </summary>
        private static MatchInterruptedEvent ToModel(DC.MatchStateControl.MatchInterruptedEventDto dto)
        {
            // Returning null here lets callers pass an absent DTO straight through without a
            // separate check; the same guard opens every converter below.
            if (dto == null)
                return null;

            // SequenceNo is not a constructor argument, so it is set in the initializer. It must
            // be assigned here, or the model keeps its default sequence number.
            var result = new MatchInterruptedEvent(dto.FixtureId, dto.UtcEventTime, dto.PeriodClockTime.GetValueOrDefault(), dto.Delay, ToModel(dto.InterruptionReason))
            {
                SequenceNo = dto.SequenceNo
            };
            // Metadata is copied only after the object exists, because the helper works on the
            // finished result. Leaving this call out would drop the shared metadata without any
            // error.
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// Only the fixture id, event time and sequence number are read from this DTO; the
        /// constructor takes nothing else.
        /// </summary>
        private static MatchRescheduledEvent ToModel(DC.MatchStateControl.MatchRescheduledEventDto dto)
        {
            if (dto == null)
                return null;

            var result = new MatchRescheduledEvent(dto.FixtureId, dto.UtcEventTime)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// Uses the same pattern as the rescheduled conversion. A protested result carries only the
        /// identity fields plus metadata.
        /// </summary>
        private static MatchResultProtestedEvent ToModel(DC.MatchStateControl.MatchResultProtestedEventDto dto)
        {
            if (dto == null)
                return null;

            var result = new MatchResultProtestedEvent(dto.FixtureId, dto.UtcEventTime)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// Uses the same minimal constructor as the other match-state events, so adding a field to
        /// this event means changing this constructor call.
        /// </summary>
        private static MatchStartedEvent ToModel(DC.MatchStateControl.MatchStartedEventDto dto)
        {
            if (dto == null)
                return null;

            var result = new MatchStartedEvent(dto.FixtureId, dto.UtcEventTime)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// Mirrors the match-started conversion. The two differ only in the model type that is
        /// created.
        /// </summary>
        private static PregameStartedEvent ToModel(DC.MatchStateControl.PregameStartedEventDto dto)
        {
            if (dto == null)
                return null;

            var result = new PregameStartedEvent(dto.FixtureId, dto.UtcEventTime)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// Copies number, length and overtime flag one-to-one. A null period gives a null Period on
        /// the enclosing event DTO, not an empty PeriodInfoDto.
        /// </summary>
        private static DC.PeriodControl.PeriodInfoDto ToDto(PeriodInfo model)
        {
            if (model == null)
                return null;

            return new DC.PeriodControl.PeriodInfoDto
            {
                Number = model.Number,
                Length = model.Length,
                IsOvertime = model.IsOvertime
            };
        }

        /// <summary>
        /// Builds the outgoing DTO with the period converted by the PeriodInfo overload above.
        /// ActionId is set to null explicitly rather than taken from the model, and the other three
        /// period DTO builders below do the same.
        /// </summary>
        private static DC.PeriodControl.PeriodConfirmedEventDto ToDto(PeriodConfirmedEvent model)
        {
            if (model == null)
                return null;

            // All fields are set in one initializer before metadata is applied, so
            // SetEventDtoMetadata sees a fully populated DTO.
            var result = new DC.PeriodControl.PeriodConfirmedEventDto
            {
                ActionId = null,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Period = ToDto(model.Period)
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Same shape as the confirmed-period conversion; only the DTO type differs.
        /// </summary>
        private static DC.PeriodControl.PeriodFinishedEventDto ToDto(PeriodFinishedEvent model)
        {
            if (model == null)
                return null;

            var result = new DC.PeriodControl.PeriodFinishedEventDto
            {
                ActionId = null,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Period = ToDto(model.Period)
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Same shape as the confirmed-period conversion. Any change to the period DTO fields must
        /// be repeated in all four period ToDto methods.
        /// </summary>
        private static DC.PeriodControl.PeriodSetupEventDto ToDto(PeriodSetupEvent model)
        {
            if (model == null)
                return null;

            var result = new DC.PeriodControl.PeriodSetupEventDto
            {
                ActionId = null,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Period = ToDto(model.Period)
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Same shape as the other period ToDto methods, with ActionId again forced to null.
        /// </summary>
        private static DC.PeriodControl.PeriodStartedEventDto ToDto(PeriodStartedEvent model)
        {
            if (model == null)
                return null;

            var result = new DC.PeriodControl.PeriodStartedEventDto
            {
                ActionId = null,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Period = ToDto(model.Period)
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Rebuilds PeriodInfo through its positional constructor in the order number, length,
        /// overtime. Reordering these arguments would silently swap values if two parameters share
        /// a type.
        /// </summary>
        private static PeriodInfo ToModel(DC.PeriodControl.PeriodInfoDto dto)
        {
            if (dto == null)
                return null;

            // A null dto never reaches this line, so a missing period arrives at the event
            // constructors below as a null PeriodInfo.
            return new PeriodInfo(dto.Number, dto.Length, dto.IsOvertime);
        }

        /// <summary>
        /// Reverses the confirmed-period ToDto. ActionId is not read back, so a round trip keeps
        /// the fixture id, time, sequence number, period and metadata, but not ActionId.
        /// </summary>
        private static PeriodConfirmedEvent ToModel(DC.PeriodControl.PeriodConfirmedEventDto dto)
        {
            if (dto == null)
                return null;

            var result = new PeriodConfirmedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.Period))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// Mirrors the confirmed-period conversion for a finished period, passing the converted
        /// period into the constructor.
        /// </summary>
        private static PeriodFinishedEvent ToModel(DC.PeriodControl.PeriodFinishedEventDto dto)
        {
            if (dto == null)
                return null;

            var result = new PeriodFinishedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.Period))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// Same pattern for period setup. The period is passed to the constructor, not assigned
        /// afterwards.
        /// </summary>
        private static PeriodSetupEvent ToModel(DC.PeriodControl.PeriodSetupEventDto dto)
        {
            if (dto == null)
                return null;

            var result = new PeriodSetupEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.Period))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// Same pattern for a started period, and the last of the four period ToModel methods.
        /// </summary>
        private static PeriodStartedEvent ToModel(DC.PeriodControl.PeriodStartedEventDto dto)
        {
            if (dto == null)
                return null;

            var result = new PeriodStartedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.Period))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        /// <summary>
        /// An edited assist carries only the action and player ids. Unlike the registered form
        /// below, it has no ShotId.
        /// </summary>
        private static AssistEditedEventDto ToDto(AssistEditedEvent model)
        {
            if (model == null)
                return null;

            var result = new AssistEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// A registered assist also carries ShotId, which ties the assist to a shot.
        /// </summary>
        private static AssistRegisteredEventDto ToDto(AssistRegisteredEvent model)
        {
            if (model == null)
                return null;

            var result = new AssistRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                ShotId = model.ShotId,
                PlayerId = model.PlayerId
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Like an edited assist, an edited block changes only the player on an existing game
        /// action.
        /// </summary>
        private static BlockEditedEventDto ToDto(BlockEditedEvent model)
        {
            if (model == null)
                return null;

            var result = new BlockEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// A registered block carries FieldGoalId, which ties it to the field goal it stopped.
        /// </summary>
        private static BlockRegisteredEventDto ToDto(BlockRegisteredEvent model)
        {
            if (model == null)
                return null;

            var result = new BlockRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                FieldGoalId = model.FieldGoalId,
                PlayerId = model.PlayerId
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Reassigns a field goal to a player. Only the action id and player id are carried besides
        /// the identity fields.
        /// </summary>
        private static FieldGoalAllocatedToPlayerEventDto ToDto(FieldGoalAllocatedToPlayerEvent model)
        {
            if (model == null)
                return null;

            var result = new FieldGoalAllocatedToPlayerEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Nested values such as game time, team id, location and shot type each go through their
        /// own ToDto overload, while flags and point values are copied directly. Unlike the
        /// inserted form, this DTO has no Position.
        /// </summary>
        private static FieldGoalEditedEventDto ToDto(FieldGoalEditedEvent model)
        {
            if (model == null)
                return null;

            var result = new FieldGoalEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                TeamId = ToDto(model.TeamId),
                PlayerId = model.PlayerId,
                Succeeded = model.Succeeded,
                IsFastBreak = model.IsFastBreak,
                Location = ToDto(model.Location),
                ShotType = ToDto(model.ShotType),
                SecondChancePoints = model.SecondChancePoints,
                PointsFromTurnover = model.PointsFromTurnover
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Carries the same shot details as the edited form plus Position, converted by its own
        /// overload.
        /// </summary>
        private static FieldGoalInsertedEventDto ToDto(FieldGoalInsertedEvent model)
        {
            if (model == null)
                return null;

            var result = new FieldGoalInsertedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                Position = ToDto(model.Position),
                GameTime = ToDto(model.GameTime),
                TeamId = ToDto(model.TeamId),
                PlayerId = model.PlayerId,
                Succeeded = model.Succeeded,
                SecondChancePoints = model.SecondChancePoints,
                IsFastBreak = model.IsFastBreak,
                PointsFromTurnover = model.PointsFromTurnover,
                Location = ToDto(model.Location),
                ShotType = ToDto(model.ShotType)
            };
            // Metadata is applied last, as in every ToDto here, after all shot fields are filled.
            SetEventDtoMetadata(model, result);
            return result;
        }
    }
}
