/*
 * Converts basketball clock, flagging and foul events between domain event models and their
 * data-contract DTOs, as one part of a partial translator class. Each ToDto copies the fixture id,
 * sequence number and UTC event time plus the event's own fields into a new DTO, then calls
 * SetEventDtoMetadata. Each ToModel builds the domain event through its constructor, sets
 * SequenceNo in an object initializer and then calls SetEventMetadata. Nested values such as clock
 * state, flags, game time, location, team id, foul type and position go through other ToDto or
 * ToModel overloads picked by the argument's compile-time type. Every method returns null for null
 * input.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {      
        #region ToDto

        /// <summary>
        /// ClockState goes through another ToDto overload picked by its type. SetEventDtoMetadata
        /// runs only after the initializer has filled the DTO, and the returned object is the one
        /// it worked on.
        /// </summary>
        private static Basketball.Altavel.DataContracts.Events.Clock.ClockStartedEventDto ToDto(Domain.Events.Clock.ClockStartedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new DataContracts.Events.Clock.ClockStartedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                ClockState = ToDto(model.ClockState),
            };
            
            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Mirrors the clock-started conversion field for field; only the DTO type differs, so
        /// changes to one usually belong in both.
        /// </summary>
        private static Basketball.Altavel.DataContracts.Events.Clock.ClockStoppedEventDto ToDto(Domain.Events.Clock.ClockStoppedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new DataContracts.Events.Clock.ClockStoppedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                ClockState = ToDto(model.ClockState),
            };
            
            SetEventDtoMetadata(model, dto);

            return dto;
        }

        /// <summary>
        /// Arguments are passed by position in constructor order: timestamp, remaining time,
        /// running flag. A null DTO gives a null state, which the event ToModel methods below hand
        /// on to their constructors as is.
        /// </summary>
        private static Basketball.Altavel.Domain.Events.Clock.ClockState ToModel(Basketball.Altavel.DataContracts.Events.Clock.ClockStateDto dto)
        {
            return dto == null ? null :
                new Basketball.Altavel.Domain.Events.Clock.ClockState(dto.TimeStampUtc, dto.RemainingTime, dto.IsRunning);
        }

        /// <summary>
        /// Carries both the adjustment value and the clock state after it. The state is converted
        /// by the ClockState ToModel above. SequenceNo is not a constructor argument, so it is set
        /// afterwards in the initializer, before SetEventMetadata runs.
        /// </summary>
        private static Basketball.Altavel.Domain.Events.Clock.ClockAdjustedEvent ToModel(Basketball.Altavel.DataContracts.Events.Clock.ClockAdjustedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new Basketball.Altavel.Domain.Events.Clock.ClockAdjustedEvent(
                    dto.FixtureId,
                    dto.UtcEventTime,
                    ToModel(dto.ClockStateAfterAdjustment),
                    dto.Adjustment)
            {
                SequenceNo = dto.SequenceNo,
            };

            SetEventMetadata(dto, model);
            
            return model;
        }

        /// <summary>
        /// Same steps as the adjusted-clock conversion: build through the constructor, set
        /// SequenceNo, then copy metadata from the DTO.
        /// </summary>
        private static Basketball.Altavel.Domain.Events.Clock.ClockStartedEvent ToModel(Basketball.Altavel.DataContracts.Events.Clock.ClockStartedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new Basketball.Altavel.Domain.Events.Clock.ClockStartedEvent(
                dto.FixtureId,
                dto.UtcEventTime,
                ToModel(dto.ClockState))
            {
                SequenceNo = dto.SequenceNo,
            };

            SetEventMetadata(dto, model);
            
            return model;
        }

        /// <summary>
        /// Differs from the started-clock conversion only in the domain type it creates; the clock
        /// state is converted the same way.
        /// </summary>
        private static Basketball.Altavel.Domain.Events.Clock.ClockStoppedEvent ToModel(Basketball.Altavel.DataContracts.Events.Clock.ClockStoppedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new Basketball.Altavel.Domain.Events.Clock.ClockStoppedEvent(
                dto.FixtureId,
                dto.UtcEventTime,
                ToModel(dto.ClockState))
            {
                SequenceNo = dto.SequenceNo,
            };

            SetEventMetadata(dto, model);
            
            return model;
        }
        
        /// <summary>
        /// A null Flags collection stays null, not an empty array. Otherwise each flag is converted
        /// by its own ToDto overload, and ToArray runs the query at once. For example, three domain
        /// flags give a three-element array, and an empty collection gives an empty array.
        /// </summary>
        private static DataContracts.Events.Flagging.GameActionFlagsDto ToDto(Domain.Events.Flagging.GameActionFlags model)
        {
            return model == null
                ? null
                : new DataContracts.Events.Flagging.GameActionFlagsDto
                {
                    GameActionId = model.GameActionId,
                    Flags = model.Flags?.Select(ToDto).ToArray(),
                };
        }

        /// <summary>
        /// Each updated entry is converted by the GameActionFlags ToDto above and stored as an
        /// array. A null entry in the source becomes a null element, because that overload returns
        /// null for null input.
        /// </summary>
        private static DataContracts.Events.Flagging.GameActionsFlagsModifiedEventDto ToDto(Domain.Events.Flagging.GameActionsFlagsModifiedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new DataContracts.Events.Flagging.GameActionsFlagsModifiedEventDto
                {
                    FixtureId = model.FixtureId,
                    SequenceNo = model.SequenceNo,
                    UtcEventTime = model.UtcEventTime,
                    GameActionsWithFlagsUpdated = model.GameActionsWithFlagsUpdated?.Select(ToDto).ToArray(),
                };
            
            SetEventDtoMetadata(model, dto);

            return dto;
        }

        #endregion

        #region ToModel
        
        /// <summary>
        /// Unlike the ToDto direction, the Select result is passed without ToArray. The constructor
        /// therefore gets a deferred sequence, and ToModel runs on each flag only when that
        /// sequence is enumerated, again on every enumeration. A null Flags value is passed as
        /// null.
        /// </summary>
        private static Domain.Events.Flagging.GameActionFlags ToModel(DataContracts.Events.Flagging.GameActionFlagsDto dto)
        {
            return dto == null
                ? null
                : new Domain.Events.Flagging.GameActionFlags(dto.GameActionId, dto.Flags?.Select(ToModel));
        }

        /// <summary>
        /// The updated-actions list is also passed as a deferred Select. Its elements are turned
        /// into GameActionFlags by the overload above only when the domain event or later code
        /// enumerates them.
        /// </summary>
        private static Domain.Events.Flagging.GameActionsFlagsModifiedEvent ToModel(DataContracts.Events.Flagging.GameActionsFlagsModifiedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var model = new Domain.Events.Flagging.GameActionsFlagsModifiedEvent(
                dto.FixtureId,
                dto.UtcEventTime,
                dto.GameActionsWithFlagsUpdated?.Select(ToModel))
            {
                SequenceNo = dto.SequenceNo,
            };

            SetEventMetadata(dto, model);

            return model;
        }

        #endregion

        #region Fouls

        #region ToDto

        /// <summary>
        /// Copies only the game action id and player id besides the common fields. Both are
        /// assigned directly with no conversion overload.
        /// </summary>
        private static DataContracts.Events.Fouls.FoulAllocatedEventDto ToDto(Domain.Events.Fouls.FoulAllocatedEvent model)
        {
            if(model == null)
            {
                return null;
            }
            var dto = new DataContracts.Events.Fouls.FoulAllocatedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                PlayerId = model.PlayerId
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }


        /// <summary>
        /// FreeThrowCount and RaisedByFreeThrowEdit are copied as they are. No range or consistency
        /// check is done here.
        /// </summary>
        private static DataContracts.Events.Fouls.FoulAwardedWithFreeThrowsEventDto ToDto(Domain.Events.Fouls.FoulAwardedWithFreeThrowsEvent model)
        {
            if(model == null)
            {
                return null;
            }
            var dto = new DataContracts.Events.Fouls.FoulAwardedWithFreeThrowsEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                FreeThrowCount = model.FreeThrowCount,
                RaisedByFreeThrowEdit = model.RaisedByFreeThrowEdit
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// GameTime, Location, TeamId and FoulType go through their own ToDto overloads. PlayerId
        /// and AwardedFreeThrowCount are assigned directly, so a new field of a nested type would
        /// need a matching overload before it could be mapped here.
        /// </summary>
        private static DataContracts.Events.Fouls.FoulEditedEventDto ToDto(Domain.Events.Fouls.FoulEditedEvent model)
        {
            if(model == null)
            {
                return null;
            }
            var dto = new DataContracts.Events.Fouls.FoulEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                Location = ToDto(model.Location), 
                TeamId = ToDto(model.TeamId),
                PlayerId = model.PlayerId,
                FoulType = ToDto(model.FoulType),
                AwardedFreeThrowCount = model.AwardedFreeThrowCount
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        
        /// <summary>
        /// Maps the same fields as the edited-foul conversion plus Position, which also goes
        /// through a ToDto overload.
        /// </summary>
        private static DataContracts.Events.Fouls.FoulInsertedEventDto ToDto(Domain.Events.Fouls.FoulInsertedEvent model)
        {
            if(model == null)
            {
                return null;
            }
            
            var dto = new DataContracts.Events.Fouls.FoulInsertedEventDto()
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                Position = ToDto(model.Position),
                GameTime = ToDto(model.GameTime),
                Location = ToDto(model.Location), 
                TeamId = ToDto(model.TeamId),
                PlayerId = model.PlayerId,
                FoulType = ToDto(model.FoulType),
                AwardedFreeThrowCount = model.AwardedFreeThrowCount
            };

            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Carries only the game action id and player id, like the allocated-foul conversion, but
        /// produces a different DTO type.
        /// </summary>
        private static DataContracts.Events.Fouls.FoulOnEditedEventDto ToDto(Domain.Events.Fouls.FoulOnEditedEvent model)
        {
            if(model == null)
            {
                return null;
            }
            
            var dto = new DataContracts.Events.Fouls.FoulOnEditedEventDto()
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
        /// Adds FoulId next to the game action id, so the DTO refers to both the action and a foul
        /// by their ids, copied unchanged.
        /// </summary>
        private static DataContracts.Events.Fouls.FoulOnRegisteredEventDto ToDto(Domain.Events.Fouls.FoulOnRegisteredEvent model)
        {
            if(model == null)
            {
                return null;
            }
            
            var dto = new DataContracts.Events.Fouls.FoulOnRegisteredEventDto()
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                FoulId = model.FoulId,
                PlayerId = model.PlayerId,
            };

            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Holds no player id. It maps game time, team, foul type and location through overloads
        /// and copies the Offensive flag directly.
        /// </summary>
        private static DataContracts.Events.Fouls.FoulRegisteredEventDto ToDto(Domain.Events.Fouls.FoulRegisteredEvent model)
        {
            if(model == null)
            {
                return null;
            }
            
            var dto = new DataContracts.Events.Fouls.FoulRegisteredEventDto()
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                TeamId = ToDto(model.TeamId),
                FoulType = ToDto(model.FoulType),
                Location = ToDto(model.Location),
                Offensive = model.Offensive
            };

            SetEventDtoMetadata(model, dto);
            
            return dto;
        }

        /// <summary>
        /// Only the foul type is converted, through the FoulType ToDto overload. The game action id
        /// is copied as is.
        /// </summary>
        private static DataContracts.Events.Fouls.FoulTypeAssignedEventDto ToDto(Domain.Events.Fouls.FoulTypeAssignedEvent model)
        {
            if (model == null)
            {
                return null;
            }

            var dto = new DataContracts.Events.Fouls.FoulTypeAssignedEventDto()
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                FoulType = ToDto(model.FoulType)
            };

            SetEventDtoMetadata(model, dto);

            return dto;
        }
        #endregion

        #region ToModel

        /// <summary>
        /// Constructor arguments are positional: fixture id, event time, game action id, player id.
        /// SequenceNo is applied afterwards, and SetEventMetadata runs last on the built model.
        /// </summary>
        private static Domain.Events.Fouls.FoulAllocatedEvent ToModel(DataContracts.Events.Fouls.FoulAllocatedEventDto dto)
        {
            if(dto == null)
            {
                return null;
            }

            // Swapping two arguments of the same type would still compile, so this order has to
            // match the constructor's parameter order.
            var model = new Domain.Events.Fouls.FoulAllocatedEvent(dto.FixtureId,
            dto.UtcEventTime,
            dto.GameActionId,
            dto.PlayerId)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// The constructor takes fixture id, event time, game action id, free-throw count and the
        /// edit flag in that order. The count goes through unchanged, so a zero or negative value
        /// reaches the domain event as it is.
        /// </summary>
        private static Domain.Events.Fouls.FoulAwardedWithFreeThrowsEvent ToModel(DataContracts.Events.Fouls.FoulAwardedWithFreeThrowsEventDto dto)
        {
            if(dto == null)
            {
                return null;
            }

            var model = new Domain.Events.Fouls.FoulAwardedWithFreeThrowsEvent(dto.FixtureId,
            dto.UtcEventTime,
            dto.GameActionId,
            dto.FreeThrowCount,
            dto.RaisedByFreeThrowEdit)
            {
                SequenceNo = dto.SequenceNo
            };
            
            // Metadata is copied only after SequenceNo is set, matching the order used by every
            // other ToModel method in this class.
            SetEventMetadata(dto, model);
            return model;
        }
        #endregion
        #endregion
    }
}
