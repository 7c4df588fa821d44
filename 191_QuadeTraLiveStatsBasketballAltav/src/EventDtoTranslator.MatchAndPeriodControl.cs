/*
 * Converts match-state and period-control events between domain models and their DTOs, in both
 * directions, as one part of a partial translator class. Each ToDto builds a new DTO with an
 * object initializer that copies FixtureId, SequenceNo, UtcEventTime and any event-specific
 * fields, then calls SetEventDtoMetadata. Each ToModel passes FixtureId, UtcEventTime and any
 * event-specific values to the domain constructor, sets SequenceNo through an initializer, then
 * calls SetEventMetadata. Nested values such as delay reasons, interruption reasons and period
 * info go through their own ToDto or ToModel overload, which the compiler picks by the argument's
 * static type. All methods are private and static and keep no state, so they can only be called
 * from inside this class.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<QuadeTra.LiveStats.DataContracts.Events.Event, EventDto>
    {
#region MatchStateControl

        /// <summary>
        /// Copies Delay and converts DelayReason through the ToDto overload for the reason's type.
        /// A null model gives null, so a caller handling an absent event needs no check of its own.
        /// </summary>
        private static MatchDelayedEventDto ToDto(MatchDelayedEvent model)
        {
            // Returning early here also keeps SetEventDtoMetadata from ever being called with a
            // null model.
            if (model == null) return null;
            
            var dto = new MatchDelayedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                 Delay = model.Delay,
                 DelayReason = ToDto(model.DelayReason),
                
            };

            // This runs after the initializer, so if it writes any property the initializer also
            // set, its value is the one that stays on the DTO.
            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// Carries only the three common fields; a finished match adds no data of its own.
        /// </summary>
        private static MatchFinishedEventDto ToDto(MatchFinishedEvent model)
        {
            if (model == null) return null;
            
            var dto = new MatchFinishedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// The richest match-state DTO, with PeriodClockTime, Delay and an InterruptionReason that
        /// is converted through its own overload.
        /// </summary>
        private static MatchInterruptedEventDto ToDto(MatchInterruptedEvent model)
        {
            if (model == null) return null;
            
            var dto = new MatchInterruptedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                 PeriodClockTime = model.PeriodClockTime,
                 Delay = model.Delay,
                 InterruptionReason = ToDto(model.InterruptionReason),
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// Only the common fields are copied; the DTO carries no new schedule data.
        /// </summary>
        private static MatchRescheduledEventDto ToDto(MatchRescheduledEvent model)
        {
            if (model == null) return null;
            
            var dto = new MatchRescheduledEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// Like the finished event, a protest carries only identity, order and time.
        /// </summary>
        private static MatchResultProtestedEventDto ToDto(MatchResultProtestedEvent model)
        {
            if (model == null) return null;
            
            var dto = new MatchResultProtestedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// Same shape as the finished and rescheduled events.
        /// </summary>
        private static MatchStartedEventDto ToDto(MatchStartedEvent model)
        {
            if (model == null) return null;
            
            var dto = new MatchStartedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// Only the common fields are copied for the pregame stage.
        /// </summary>
        private static PregameStartedEventDto ToDto(PregameStartedEvent model)
        {
            if (model == null) return null;
            
            var dto = new PregameStartedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }


        /// <summary>
        /// Unlike the DTOs, the domain event takes FixtureId and UtcEventTime as constructor
        /// arguments. SequenceNo is a settable property assigned right after construction, so a
        /// change in which values the constructor needs affects every ToModel below.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchCancelledEvent ToModel(MatchCancelledEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchCancelledEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            // Metadata is copied onto the fully built model, after the constructor and initializer
            // have run.
            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// Same construction pattern as the cancelled event, with only the common fields.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchCompletedEvent ToModel(MatchCompletedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchCompletedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// Only identity and time are carried when a delay is lifted; no delay length or reason is
        /// read.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchDelayCanceledEvent ToModel(MatchDelayCanceledEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchDelayCanceledEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// DelayReason is converted before the domain constructor runs because it is one of the
        /// constructor's arguments. The model is built in one step, with no later assignment of the
        /// reason.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchDelayedEvent ToModel(MatchDelayedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchDelayedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime,
                 dto.Delay,
                 ToModel(dto.DelayReason)
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// Mirrors the finished-event ToDto, so a round trip keeps FixtureId, SequenceNo and
        /// UtcEventTime.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchFinishedEvent ToModel(MatchFinishedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchFinishedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// The constructor arguments are positional, so their order must match the domain
        /// constructor's parameter list. If Delay and PeriodClockTime ever have the same type,
        /// swapping them would still compile but carry the wrong values.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchInterruptedEvent ToModel(MatchInterruptedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchInterruptedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime,
                 dto.PeriodClockTime,
                 dto.Delay,
                 ToModel(dto.InterruptionReason)
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// Only the common fields round-trip; the DTO carries nothing else for this event.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchRescheduledEvent ToModel(MatchRescheduledEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchRescheduledEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// Same minimal shape as the protested-event ToDto.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchResultProtestedEvent ToModel(MatchResultProtestedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchResultProtestedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// Together with the MatchStartedEvent ToDto above, this gives a round trip over the three
        /// common fields and the metadata.
        /// </summary>
        private static Domain.Events.MatchStateControl.MatchStartedEvent ToModel(MatchStartedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.MatchStartedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// The last match-state conversion, with the same two constructor arguments and SequenceNo
        /// set afterwards.
        /// </summary>
        private static Domain.Events.MatchStateControl.PregameStartedEvent ToModel(PregameStartedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.MatchStateControl.PregameStartedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        #endregion

#region PeriodControl

        /// <summary>
        /// PeriodInfo is a value nested inside events, not an event, so no metadata call follows.
        /// For example, Number 5 with IsOvertime true becomes a DTO with Number 5 and IsOvertime
        /// true, and Length is copied unchanged.
        /// </summary>
        private static PeriodInfoDto ToDto(PeriodInfo model)
        {
            if (model == null) return null;
            // The object is built and returned in one expression, since nothing needs to be
            // applied after construction.
            return new PeriodInfoDto
            {
               Number = model.Number,
               Length = model.Length,
               IsOvertime = model.IsOvertime
            };
        }
        /// <summary>
        /// The reverse of the overload above, built through the PeriodInfo constructor in the order
        /// Number, Length, IsOvertime. A null DTO gives null, which the period-event ToModel
        /// methods then pass into their constructors.
        /// </summary>
        private static PeriodInfo ToModel(PeriodInfoDto dto)
        {
            if (dto == null) return null;
            return new PeriodInfo
            (
               dto.Number,
               dto.Length,
               dto.IsOvertime
            );
        }
        
        
        /// <summary>
        /// The period events share one shape: the common fields plus a Period converted through the
        /// PeriodInfo overload. A null Period on the model becomes a null Period on the DTO.
        /// </summary>
        private static PeriodConfirmedEventDto ToDto(PeriodConfirmedEvent model)
        {
            if (model == null) return null;

            var dto = new PeriodConfirmedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                 Period = ToDto(model.Period),
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// Same as the confirmed event; only the DTO type differs.
        /// </summary>
        private static PeriodFinishedEventDto ToDto(PeriodFinishedEvent model)
        {
            if (model == null) return null;

            var dto = new PeriodFinishedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                 Period = ToDto(model.Period),
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// Setup uses the same Period conversion, so the DTO carries the period's number, length
        /// and overtime flag.
        /// </summary>
        private static PeriodSetupEventDto ToDto(PeriodSetupEvent model)
        {
            if (model == null) return null;

            var dto = new PeriodSetupEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                 Period = ToDto(model.Period),
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        /// <summary>
        /// Started follows the same pattern as the other period events.
        /// </summary>
        private static PeriodStartedEventDto ToDto(PeriodStartedEvent model)
        {
            if (model == null) return null;

            var dto = new PeriodStartedEventDto
            {
                 FixtureId = model.FixtureId,
                 SequenceNo = model.SequenceNo,
                 UtcEventTime = model.UtcEventTime,
                 Period = ToDto(model.Period),
                
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }


        /// <summary>
        /// The period is converted first because the domain constructor takes it as its third
        /// argument. SequenceNo and the metadata are applied after construction, as in the
        /// match-state methods.
        /// </summary>
        private static Domain.Events.PeriodControl.PeriodConfirmedEvent ToModel(PeriodConfirmedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.PeriodControl.PeriodConfirmedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime,
                 ToModel(dto.Period)
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// Same construction as the confirmed event, with the converted period passed to the
        /// constructor.
        /// </summary>
        private static Domain.Events.PeriodControl.PeriodFinishedEvent ToModel(PeriodFinishedEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.PeriodControl.PeriodFinishedEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime,
                 ToModel(dto.Period)
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        /// <summary>
        /// Completes the period-control conversions, using the same argument order: FixtureId,
        /// UtcEventTime, then the period.
        /// </summary>
        private static Domain.Events.PeriodControl.PeriodSetupEvent ToModel(PeriodSetupEventDto dto)
        {
            if (dto == null) return null;

            var model = new Domain.Events.PeriodControl.PeriodSetupEvent
            (
                 dto.FixtureId,
                 dto.UtcEventTime,
                 ToModel(dto.Period)
            )
            {
                SequenceNo = dto.SequenceNo,

            };

            SetEventMetadata(dto, model);

            return model;
        }


        #endregion
    }
}
