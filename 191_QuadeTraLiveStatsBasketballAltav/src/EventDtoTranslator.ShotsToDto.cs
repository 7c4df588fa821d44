/*
 * Converts basketball shot domain events (assists, blocks, field goals and free throws) into their
 * data-transfer objects, and converts one period-started DTO back into a domain event. Every
 * method returns null for null input. Otherwise it builds the target with an object initializer
 * that copies the common event fields (fixture id, sequence number, UTC event time and, for the
 * DTOs, game action id) plus the type-specific fields, and hands nested values such as game time,
 * team id, location, shot type and position to other ToDto overloads of this partial translator.
 * Only after the object is fully built does it pass source and target to a metadata helper. The
 * overloads are private and static, so the compile-time type of the argument picks which
 * conversion runs.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator:  TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Builds the domain period-started event from its DTO, the only conversion here that runs
        /// from DTO to model. The fixture id, event time and converted period go through the
        /// constructor, while SequenceNo is set afterwards.
        /// </summary>
        private static QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl.PeriodStartedEvent ToModel(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl.PeriodStartedEventDto dto)
        {
            // A null DTO short-circuits to null before ToModel(dto.Period) is reached, so callers
            // may pass an absent event without checking first.
            if (dto == null)
            {
                return null;
            }
            // SequenceNo is assigned by the initializer, so it is set after the constructor body
            // has run and overwrites anything the constructor may have put there.
            var model = new QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl.PeriodStartedEvent(dto.FixtureId,dto.UtcEventTime,ToModel(dto.Period))
            { 
                SequenceNo = dto.SequenceNo        
            };
            // SetEventMetadata takes the DTO first and the model second, the reverse of the
            // SetEventDtoMetadata calls below, matching the direction of the conversion.
            SetEventMetadata(dto,model);

            return model;
        }

        /// <summary>
        /// An edited assist carries only the game action and player ids beyond the common fields.
        /// It has no ShotId, unlike the registered assist below.
        /// </summary>
        private static AssistEditedEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.AssistEditedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new AssistEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId
            };
            
            // The metadata helper runs after the initializer. If it writes a property the
            // initializer also set, its value is the one kept, because it runs last. Every ToDto
            // in this file keeps this same order.
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Same as the edited assist plus ShotId, so the registered DTO carries one more identifier
        /// than the edited DTO.
        /// </summary>
        private static AssistRegisteredEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.AssistRegisteredEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new AssistRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                ShotId = model.ShotId,
                PlayerId = model.PlayerId
            };
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// An edited block copies only the game action and player ids beyond the common fields,
        /// with no FieldGoalId.
        /// </summary>
        private static BlockEditedEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.BlockEditedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new BlockEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId
            };
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// A registered block adds FieldGoalId to the fields of the edited block.
        /// </summary>
        private static BlockRegisteredEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.BlockRegisteredEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new BlockRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                FieldGoalId = model.FieldGoalId,
                PlayerId = model.PlayerId
                
            
                
            };
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Copies only the game action and player ids. Succeeded, location and shot type are not
        /// part of this DTO.
        /// </summary>
        private static FieldGoalAllocatedToPlayerEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FieldGoalAllocatedToPlayerEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FieldGoalAllocatedToPlayerEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId
                
            
                
            };
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Copies the full field-goal description. Game time, team id, location and shot type are
        /// converted by their own ToDto overloads, while the flags and point fields are copied as
        /// they are. Unlike the inserted variant, it sets no Position.
        /// </summary>
        private static FieldGoalEditedEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FieldGoalEditedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FieldGoalEditedEventDto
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
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Same field set as the edited field goal plus Position, converted by its own overload.
        /// The property order in the initializer differs from the edited variant, but each
        /// assignment is independent, so the order has no effect.
        /// </summary>
        private static FieldGoalInsertedEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FieldGoalInsertedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new FieldGoalInsertedEventDto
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
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Unlike the edited and inserted variants, a registered field goal sets no PlayerId and no
        /// ShotType, and it copies FastBreakSuggested instead of IsFastBreak.
        /// </summary>
        private static FieldGoalRegisteredEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FieldGoalRegisteredEvent model)
        {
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
                PointsFromTurnover = model.PointsFromTurnover,
                Location = ToDto(model.Location),
                FastBreakSuggested = model.FastBreakSuggested
                
            
                
            };
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Copies only the shot type, through its overload, and the IsFastBreak flag, on top of the
        /// common fields.
        /// </summary>
        private static FieldGoalShotTypeAssignedEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FieldGoalShotTypeAssignedEvent model)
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
                GameActionId = model.GameActionId,
                ShotType = ToDto(model.ShotType),
                IsFastBreak = model.IsFastBreak
                
            
                
            };
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Carries just FreeThrowId beyond the common fields. There is no player, team or game time
        /// in this DTO.
        /// </summary>
        private static FreeThrowAutoReboundRegisteredEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FreeThrowAutoReboundRegisteredEvent model)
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
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Besides the fields shared with field goals, a free throw carries FoulId, SequenceLength,
        /// ShotSequenceNo and SetId. It sets no Location or ShotType. Game time and team id still
        /// go through their overloads.
        /// </summary>
        private static FreeThrowEditedEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FreeThrowEditedEvent model)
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
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Same free-throw field set as the edited variant plus Position. Position, game time and
        /// team id are the only nested values converted here.
        /// </summary>
        private static FreeThrowInsertedEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FreeThrowInsertedEvent model)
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
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
        /// <summary>
        /// Unlike the registered field goal, a registered free throw copies PlayerId and
        /// IsFastBreak, so its field set matches the edited free throw exactly.
        /// </summary>
        private static FreeThrowRegisteredEventDto ToDto(QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots.FreeThrowRegisteredEvent model)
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
            
            SetEventDtoMetadata(model,dto);
            
            return dto;
        }
    }
}
