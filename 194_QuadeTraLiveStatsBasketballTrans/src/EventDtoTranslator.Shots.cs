/*
 * Converts shot-related basketball events between domain models and their data transfer objects,
 * as one part of a translator that works in both directions. The model-to-dto methods fill the dto
 * through an object initializer. The dto-to-model methods pass values positionally to each event's
 * constructor and then set SequenceNo in an initializer. Nested values such as game time, team,
 * location, position and shot type go through further ToDto or ToModel overloads, which C# picks
 * by argument type. Every method returns null for null input and ends by passing both objects to a
 * shared metadata step.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Events.Shots;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Fills the initializer with the common identifiers, the outcome and the two point fields.
        /// Game time and team are converted through their own overloads rather than copied as they
        /// are.
        /// </summary>
        private static FieldGoalRegisteredEventDto ToDto(FieldGoalRegisteredEvent model)
        {
            // Null in gives null out, so a missing event translates to a missing dto instead of
            // throwing.
            if (model == null)
            {
                return null;
            }

            var dto = new FieldGoalRegisteredEventDto
                      {
                          FixtureId = model.FixtureId,
                          SequenceNo = model.SequenceNo,
                          UtcEventTime = model.UtcEventTime,
                          GameActionId = model.GameActionId,
                          GameTime = ToDto(model.GameTime),
                          TeamId = ToDto(model.TeamId),
                          Succeeded = model.Succeeded,
                          SecondChancePoints = model.SecondChancePoints,
                          PointsFromTurnover = model.PointsFromTurnover
                      };
            // Location is set after the initializer. The result is the same as setting it inside
            // it, because nothing reads the dto in between. The dto has no field for the model's
            // FastBreakSuggested.
            dto.Location = ToDto(model.Location);

            // The shared metadata step runs after the type-specific fields are in place and
            // receives both the source model and the finished dto.
            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Besides the common identifiers, only the assigned shot type and the fast-break flag are
        /// carried. Game time, team and player are not part of this event.
        /// </summary>
        private static FieldGoalShotTypeAssignedEventDto ToDto(FieldGoalShotTypeAssignedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FieldGoalShotTypeAssignedEventDto
                      {
                          FixtureId = model.FixtureId,
                          SequenceNo = model.SequenceNo,
                          UtcEventTime = model.UtcEventTime,
                          GameActionId = model.GameActionId
                      };
            // As with Location in the conversion above, assigning after construction gives the
            // same dto, because nothing reads it before these two lines.
            dto.ShotType = ToDto(model.ShotType);
            dto.IsFastBreak = model.IsFastBreak;

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// The free throw is referenced only by FreeThrowId. No player, team or game time travels
        /// with this event.
        /// </summary>
        private static FreeThrowAutoReboundRegisteredEventDto ToDto(FreeThrowAutoReboundRegisteredEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FreeThrowAutoReboundRegisteredEventDto
                      {
                          FixtureId = model.FixtureId,
                          SequenceNo = model.SequenceNo,
                          UtcEventTime = model.UtcEventTime,
                          GameActionId = model.GameActionId,
                          FreeThrowId = model.FreeThrowId
                      };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Carries the same free-throw fields as the inserted and registered conversions below,
        /// except Position, which only the inserted event has.
        /// </summary>
        private static FreeThrowEditedEventDto ToDto(FreeThrowEditedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FreeThrowEditedEventDto
                      {
                          FixtureId = model.FixtureId,
                          SequenceNo = model.SequenceNo,
                          UtcEventTime = model.UtcEventTime,
                          GameActionId = model.GameActionId,
                          GameTime = ToDto(model.GameTime),
                          FoulId = model.FoulId,
                          SequenceLength = model.SequenceLength,
                          TeamId = ToDto(model.TeamId),
                          PlayerId = model.PlayerId,
                          Succeeded = model.Succeeded,
                          ShotSequenceNo = model.ShotSequenceNo,
                          IsFastBreak = model.IsFastBreak,
                          SetId = model.SetId,
                          SecondChancePoints = model.SecondChancePoints,
                          PointsFromTurnover = model.PointsFromTurnover
                      };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Position is converted by its own overload, like GameTime and TeamId. Because the
        /// assignments are named, listing them in a different order from the registered conversion
        /// changes only the order in which they are evaluated.
        /// </summary>
        private static FreeThrowInsertedEventDto ToDto(FreeThrowInsertedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FreeThrowInsertedEventDto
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
                          FoulId = model.FoulId,
                          ShotSequenceNo = model.ShotSequenceNo,
                          SequenceLength = model.SequenceLength,
                          SetId = model.SetId
                      };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Unlike field goal registration, free-throw registration carries the player id and the
        /// fast-break flag directly.
        /// </summary>
        private static FreeThrowRegisteredEventDto ToDto(FreeThrowRegisteredEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FreeThrowRegisteredEventDto
                      {
                          FixtureId = model.FixtureId,
                          SequenceNo = model.SequenceNo,
                          UtcEventTime = model.UtcEventTime,
                          GameActionId = model.GameActionId,
                          GameTime = ToDto(model.GameTime),
                          TeamId = ToDto(model.TeamId),
                          Succeeded = model.Succeeded,
                          SecondChancePoints = model.SecondChancePoints,
                          PointsFromTurnover = model.PointsFromTurnover,
                          FoulId = model.FoulId,
                          ShotSequenceNo = model.ShotSequenceNo,
                          SequenceLength = model.SequenceLength,
                          PlayerId = model.PlayerId,
                          IsFastBreak = model.IsFastBreak,
                          SetId = model.SetId
                      };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Besides the common identifiers, only Succeeded is carried. A result change therefore
        /// sends no time, team or player.
        /// </summary>
        private static FreeThrowResultUpdatedEventDto ToDto(FreeThrowResultUpdatedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FreeThrowResultUpdatedEventDto
                      {
                          FixtureId = model.FixtureId,
                          SequenceNo = model.SequenceNo,
                          UtcEventTime = model.UtcEventTime,
                          GameActionId = model.GameActionId,
                          Succeeded = model.Succeeded
                      };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Edited and registered rebounds both carry the shot link, team, player and dead-ball
        /// flag.
        /// </summary>
        private static ReboundEditedEventDto ToDto(ReboundEditedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new ReboundEditedEventDto
                      {
                          FixtureId = model.FixtureId,
                          SequenceNo = model.SequenceNo,
                          UtcEventTime = model.UtcEventTime,
                          GameActionId = model.GameActionId,
                          GameTime = ToDto(model.GameTime),
                          ShotId = model.ShotId,
                          TeamId = ToDto(model.TeamId),
                          PlayerId = model.PlayerId,
                          IsDeadBall = model.IsDeadBall
                      };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        private static ReboundRegisteredEventDto ToDto(ReboundRegisteredEvent model)
        {
            if (model == null)
            {
                return null;
            }

            // Identical to the edited rebound conversion above, with IsAddedBySystem as the one
            // extra field.
            var dto = new ReboundRegisteredEventDto
                      {
                          FixtureId = model.FixtureId,
                          SequenceNo = model.SequenceNo,
                          UtcEventTime = model.UtcEventTime,
                          GameActionId = model.GameActionId,
                          GameTime = ToDto(model.GameTime),
                          ShotId = model.ShotId,
                          TeamId = ToDto(model.TeamId),
                          PlayerId = model.PlayerId,
                          IsDeadBall = model.IsDeadBall,
                          IsAddedBySystem = model.IsAddedBySystem
                      };

            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// The dto-to-model direction starts here. Common identifiers go into the constructor by
        /// position, and SequenceNo is set after construction. The player id is cast to int here,
        /// whereas the edited and inserted field goal conversions cast it to int?.
        /// </summary>
        private static AssistEditedEvent ToModel(AssistEditedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new AssistEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, (int)dto.PlayerId)
                        {
                            SequenceNo = dto.SequenceNo
                        };

            // Mirrors SetEventDtoMetadata in the model-to-dto direction and runs only after the
            // model is fully built.
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// The assist is tied to its shot through ShotId, which comes before the player in the
        /// constructor.
        /// </summary>
        private static AssistRegisteredEvent ToModel(AssistRegisteredEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new AssistRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.ShotId, (int)dto.PlayerId)
                        {
                            SequenceNo = dto.SequenceNo
                        };

            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// As with the assist edit, only the player id is passed beyond the common identifiers.
        /// </summary>
        private static BlockEditedEvent ToModel(BlockEditedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new BlockEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, (int)dto.PlayerId)
                        {
                            SequenceNo = dto.SequenceNo
                        };

            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// The block refers to its shot through FieldGoalId, where the assist conversion used
        /// ShotId.
        /// </summary>
        private static BlockRegisteredEvent ToModel(BlockRegisteredEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new BlockRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.FieldGoalId, (int)dto.PlayerId)
                        {
                            SequenceNo = dto.SequenceNo
                        };

            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// Passes only the player id beyond the common identifiers, with the same int cast as the
        /// assist and block conversions.
        /// </summary>
        private static FieldGoalAllocatedToPlayerEvent ToModel(FieldGoalAllocatedToPlayerEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new FieldGoalAllocatedToPlayerEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, (int)dto.PlayerId)
                        {
                            SequenceNo = dto.SequenceNo
                        };

            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// The arguments are positional, so they must follow this constructor's own order. Two
        /// values of the same type that are swapped, such as Succeeded and IsFastBreak or the two
        /// point fields, would still compile and would silently go into the wrong fields.
        /// </summary>
        private static FieldGoalEditedEvent ToModel(FieldGoalEditedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // IsFastBreak is the eighth argument here, right after Succeeded. Location and
            // ShotType follow it.
            var model = new FieldGoalEditedEvent(dto.FixtureId,
                                                 dto.UtcEventTime,
                                                 dto.GameActionId,
                                                 ToModel(dto.GameTime),
                                                 ToModel(dto.TeamId),
                                                 (int?)dto.PlayerId,
                                                 dto.Succeeded,
                                                 dto.IsFastBreak,
                                                 ToModel(dto.Location),
                                                 ToModel(dto.ShotType),
                                                 dto.SecondChancePoints,
                                                 dto.PointsFromTurnover)
                        {
                            SequenceNo = dto.SequenceNo
                        };

            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// The inserted constructor uses a different order from the edited one. Position comes
        /// fourth, PlayerId ninth and IsFastBreak twelfth, between SecondChancePoints and
        /// PointsFromTurnover. Any change to either constructor's signature has to be matched here
        /// position by position.
        /// </summary>
        private static FieldGoalInsertedEvent ToModel(FieldGoalInsertedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new FieldGoalInsertedEvent(dto.FixtureId,
                                                   dto.UtcEventTime,
                                                   dto.GameActionId,
                                                   ToModel(dto.Position),
                                                   ToModel(dto.GameTime),
                                                   ToModel(dto.TeamId),
                                                   dto.Succeeded,
                                                   ToModel(dto.Location),
                                                   (int?)dto.PlayerId,
                                                   ToModel(dto.ShotType),
                                                   dto.SecondChancePoints,
                                                   dto.IsFastBreak,
                                                   dto.PointsFromTurnover)
                        {
                            SequenceNo = dto.SequenceNo
                        };

            // Metadata is applied last, after SequenceNo has been set in the initializer.
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// Round trip: a model with FastBreakSuggested true that goes through the first ToDto in
        /// this part and back through this method comes out with it false. Game time, team,
        /// outcome, location and both point fields survive the round trip.
        /// </summary>
        private static FieldGoalRegisteredEvent ToModel(FieldGoalRegisteredEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The registered event takes no player or shot type. FastBreakSuggested sits between
            // SecondChancePoints and PointsFromTurnover; the dto carries none, so it is false.
            var model = new FieldGoalRegisteredEvent(dto.FixtureId,
                                                     dto.UtcEventTime,
                                                     dto.GameActionId,
                                                     ToModel(dto.GameTime),
                                                     ToModel(dto.TeamId),
                                                     dto.Succeeded,
                                                     ToModel(dto.Location),
                                                     dto.SecondChancePoints,
                                                     false,
                                                     dto.PointsFromTurnover)
                        {
                            SequenceNo = dto.SequenceNo
                        };

            // As in every conversion here, the metadata step runs only on a model that is already
            // fully constructed.
            SetEventMetadata(dto, model);
            return model;
        }
    }
}
