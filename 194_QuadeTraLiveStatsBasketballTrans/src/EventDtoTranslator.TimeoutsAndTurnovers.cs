/*
 * Converts basketball timeout, turnover, steal and substitution-group events between domain event
 * objects and their DTO counterparts, in both directions. Every method returns null for null input
 * and otherwise builds a new target object. ToDto methods fill the DTO through an object
 * initializer, while ToModel methods pass values to the domain constructor and set SequenceNo
 * afterwards. Nested values such as game time, team id, position, location and timeout or turnover
 * type go through other ToDto/ToModel overloads, picked by the compiler from each argument's
 * static type. The methods are private static and share no state; each ends by calling the
 * metadata helper for its direction.
 */
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using System.Linq;
using BasketballDtos = QuadeTra.LiveStats.Basketball.DataContracts.Events;
using CoreDomain = QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    /// <summary>
    /// Provides a two-way translator between <see cref="EventDto"/>-derived data transfer objects and <see cref="CoreDomain.Events.Event"/>-derived domain model objects.
    /// </summary>
    public partial class EventDtoTranslator : TwoWayTranslatorBase<CoreDomain.Events.Event, EventDto>
    {
        /// <summary>
        /// Builds the domain event for a registered substitution group, converting the game time,
        /// the team id and each player substitution through the matching ToModel overloads.
        /// </summary>
        private static Domain.Events.Substitutions.SubstitutionGroupRegisteredEvent ToModel(BasketballDtos.Substitutions.SubstitutionGroupRegisteredEventDto dto)
        {
            // A null DTO yields a null model, so callers that map optional events can pass nulls
            // through without a check.
            if (dto == null)
                return null;

            // The null-conditional on PlayerSubstitutions passes null to the constructor when the
            // DTO has no list. Otherwise each entry is converted in order into a new array, so a
            // DTO with two substitutions gives a two-element array.
            var model = new Domain.Events.Substitutions.SubstitutionGroupRegisteredEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.GameTime), ToModel(dto.TeamId), dto.SubstitutionGroupId, dto.PlayerSubstitutions?.Select(x => ToModel(x)).ToArray())
                {
                    // SequenceNo is not a constructor argument here, so it is set in the
                    // initializer. The initializer runs before the metadata helper below.
                    SequenceNo = dto.SequenceNo,
                };
            // Runs after the object is fully built, so anything the helper writes is not
            // overwritten by the constructor or the initializer.
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Carries both teams' timeout counts as they stand after the change, with no game time or
        /// team id.
        /// </summary>
        private static BasketballDtos.Timeouts.AvailableTimeoutsCountChangedEventDto ToDto(Domain.Events.Timeouts.AvailableTimeoutsCountChangedEvent model)
        {
            if (model == null)
                return null;

            // Team1TimeoutsCount and Team2TimeoutsCount are copied field to field. The matching
            // ToModel passes them to the constructor by position, so both directions must keep
            // team 1 first.
            var dto = new BasketballDtos.Timeouts.AvailableTimeoutsCountChangedEventDto()
                {
                    FixtureId = model.FixtureId,
                    SequenceNo = model.SequenceNo,
                    UtcEventTime = model.UtcEventTime,
                    Team1TimeoutsCount = model.Team1TimeoutsCount,
                    Team2TimeoutsCount = model.Team2TimeoutsCount,
                };
            // Called last so that whatever the helper sets on the DTO is applied after the
            // initializer values.
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Maps an edited timeout. It has the same fields as a registered timeout plus the
        /// IsBloodRule and IsCallReview flags, but no Position.
        /// </summary>
        private static BasketballDtos.Timeouts.TimeoutEditedEventDto ToDto(Domain.Events.Timeouts.TimeoutEditedEvent model)
        {
            if (model == null)
                return null;

            // GameTime, TimeoutType and TeamId are converted by their own ToDto overloads. The
            // flags and ids are copied as they are.
            var dto = new BasketballDtos.Timeouts.TimeoutEditedEventDto()
                {
                    FixtureId = model.FixtureId,
                    SequenceNo = model.SequenceNo,
                    UtcEventTime = model.UtcEventTime,
                    GameActionId = model.GameActionId,
                    GameTime = ToDto(model.GameTime),

                    TimeoutType = ToDto(model.TimeoutType),
                    TeamId = ToDto(model.TeamId),
                    IsBloodRule = model.IsBloodRule,
                    IsCallReview = model.IsCallReview,
                };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Maps an inserted timeout. It matches the edited form but also carries a Position,
        /// converted through its own overload.
        /// </summary>
        private static BasketballDtos.Timeouts.TimeoutInsertedEventDto ToDto(Domain.Events.Timeouts.TimeoutInsertedEvent model)
        {
            if (model == null)
                return null;

            // Position is the only field that sets this DTO apart from the edited-timeout DTO.
            // Dropping it here would lose where the timeout is inserted.
            var dto = new BasketballDtos.Timeouts.TimeoutInsertedEventDto()
                {
                    FixtureId = model.FixtureId,
                    SequenceNo = model.SequenceNo,
                    UtcEventTime = model.UtcEventTime,
                    GameActionId = model.GameActionId,
                    Position = ToDto(model.Position),
                    GameTime = ToDto(model.GameTime),

                    TimeoutType = ToDto(model.TimeoutType),
                    TeamId = ToDto(model.TeamId),
                    IsBloodRule = model.IsBloodRule,
                    IsCallReview = model.IsCallReview,
                };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Maps a newly registered timeout. Unlike the edited and inserted forms, it carries no
        /// IsBloodRule or IsCallReview flag.
        /// </summary>
        private static BasketballDtos.Timeouts.TimeoutRegisteredEventDto ToDto(Domain.Events.Timeouts.TimeoutRegisteredEvent model)
        {
            if (model == null)
                return null;

            // Only ids, game time, timeout type and team are copied.
            var dto = new BasketballDtos.Timeouts.TimeoutRegisteredEventDto()
                {
                    FixtureId = model.FixtureId,
                    SequenceNo = model.SequenceNo,
                    UtcEventTime = model.UtcEventTime,
                    GameActionId = model.GameActionId,
                    GameTime = ToDto(model.GameTime),

                    TimeoutType = ToDto(model.TimeoutType),
                    TeamId = ToDto(model.TeamId),
                };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Rebuilds the timeouts-count event from the DTO, passing the two team counts to the
        /// constructor in team 1, team 2 order.
        /// </summary>
        private static Domain.Events.Timeouts.AvailableTimeoutsCountChangedEvent ToModel(BasketballDtos.Timeouts.AvailableTimeoutsCountChangedEventDto dto)
        {
            if (dto == null)
                return null;

            // For example, a DTO with Team1TimeoutsCount 2 and Team2TimeoutsCount 3 yields a model
            // built with (…, 2, 3).
            var model = new Domain.Events.Timeouts.AvailableTimeoutsCountChangedEvent(dto.FixtureId, dto.UtcEventTime, dto.Team1TimeoutsCount, dto.Team2TimeoutsCount)
                {
                    SequenceNo = dto.SequenceNo,
                };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Inverse of the edited-timeout ToDto. The constructor's positional order is game action
        /// id, game time, timeout type, team id, blood-rule flag, call-review flag.
        /// </summary>
        private static Domain.Events.Timeouts.TimeoutEditedEvent ToModel(BasketballDtos.Timeouts.TimeoutEditedEventDto dto)
        {
            if (dto == null)
                return null;

            // Swapping the two bool arguments would still compile but would exchange the flags,
            // because both are plain booleans passed by position.
            var model = new Domain.Events.Timeouts.TimeoutEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime), ToModel(dto.TimeoutType), ToModel(dto.TeamId), dto.IsBloodRule, dto.IsCallReview)
                {
                    SequenceNo = dto.SequenceNo,
                };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Inverse of the inserted-timeout ToDto. Position comes right after the game action id in
        /// the constructor arguments.
        /// </summary>
        private static Domain.Events.Timeouts.TimeoutInsertedEvent ToModel(BasketballDtos.Timeouts.TimeoutInsertedEventDto dto)
        {
            if (dto == null)
                return null;

            // Position, game time, timeout type and team id each go through their own ToModel
            // overload before construction.
            var model = new Domain.Events.Timeouts.TimeoutInsertedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.Position), ToModel(dto.GameTime), ToModel(dto.TimeoutType), ToModel(dto.TeamId), dto.IsBloodRule, dto.IsCallReview)
                {
                    SequenceNo = dto.SequenceNo,
                };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Inverse of the registered-timeout ToDto, with no flags to pass.
        /// </summary>
        private static Domain.Events.Timeouts.TimeoutRegisteredEvent ToModel(BasketballDtos.Timeouts.TimeoutRegisteredEventDto dto)
        {
            if (dto == null)
                return null;

            // SequenceNo is set by the initializer because the constructor does not take it.
            var model = new Domain.Events.Timeouts.TimeoutRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime), ToModel(dto.TimeoutType), ToModel(dto.TeamId))
                {
                    SequenceNo = dto.SequenceNo,
                };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Maps an offensive-foul turnover, which links the game action to a foul through FoulId
        /// and carries no team, player or game time.
        /// </summary>
        private static BasketballDtos.Turnovers.OffensiveFoulTurnoverRegisteredEventDto ToDto(Domain.Events.Turnovers.OffensiveFoulTurnoverRegisteredEvent model)
        {
            if (model == null)
                return null;

            var dto = new BasketballDtos.Turnovers.OffensiveFoulTurnoverRegisteredEventDto()
                {
                    FixtureId = model.FixtureId,
                    SequenceNo = model.SequenceNo,
                    UtcEventTime = model.UtcEventTime,
                    GameActionId = model.GameActionId,
                    FoulId = model.FoulId,
                };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Maps an edited steal, carrying only the game action id and the player.
        /// </summary>
        private static BasketballDtos.Turnovers.StealEditedEventDto ToDto(Domain.Events.Turnovers.StealEditedEvent model)
        {
            if (model == null)
                return null;

            var dto = new BasketballDtos.Turnovers.StealEditedEventDto()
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
        /// Maps a registered steal. TurnoverId ties the steal to a turnover, and PlayerId names the
        /// player.
        /// </summary>
        private static BasketballDtos.Turnovers.StealRegisteredEventDto ToDto(Domain.Events.Turnovers.StealRegisteredEvent model)
        {
            if (model == null)
                return null;

            var dto = new BasketballDtos.Turnovers.StealRegisteredEventDto()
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
        /// Maps the allocation of a turnover to a player, carrying only the game action id and the
        /// player id.
        /// </summary>
        private static BasketballDtos.Turnovers.TurnoverAllocatedEventDto ToDto(Domain.Events.Turnovers.TurnoverAllocatedEvent model)
        {
            if (model == null)
                return null;

            var dto = new BasketballDtos.Turnovers.TurnoverAllocatedEventDto()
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
        /// Maps an edited turnover with game time, team, player, location and turnover type. The
        /// nested values go through their own ToDto overloads.
        /// </summary>
        private static BasketballDtos.Turnovers.TurnoverEditedEventDto ToDto(Domain.Events.Turnovers.TurnoverEditedEvent model)
        {
            if (model == null)
                return null;

            var dto = new BasketballDtos.Turnovers.TurnoverEditedEventDto()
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
        /// Same fields as the edited-turnover DTO plus Position, which places the inserted
        /// turnover.
        /// </summary>
        private static BasketballDtos.Turnovers.TurnoverInsertedEventDto ToDto(Domain.Events.Turnovers.TurnoverInsertedEvent model)
        {
            if (model == null)
                return null;

            var dto = new BasketballDtos.Turnovers.TurnoverInsertedEventDto()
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
        /// A registered turnover carries game time, team and location but no player or turnover
        /// type. Those arrive through the allocated and type-assigned events.
        /// </summary>
        private static BasketballDtos.Turnovers.TurnoverRegisteredEventDto ToDto(Domain.Events.Turnovers.TurnoverRegisteredEvent model)
        {
            if (model == null)
                return null;

            var dto = new BasketballDtos.Turnovers.TurnoverRegisteredEventDto()
                {
                    FixtureId = model.FixtureId,
                    SequenceNo = model.SequenceNo,
                    UtcEventTime = model.UtcEventTime,
                    GameActionId = model.GameActionId,
                    GameTime = ToDto(model.GameTime),

                    TeamId = ToDto(model.TeamId),
                    Location = ToDto(model.Location),
                };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Carries only the turnover type, keyed by GameActionId.
        /// </summary>
        private static BasketballDtos.Turnovers.TurnoverTypeAssignedEventDto ToDto(Domain.Events.Turnovers.TurnoverTypeAssignedEvent model)
        {
            if (model == null)
                return null;

            var dto = new BasketballDtos.Turnovers.TurnoverTypeAssignedEventDto()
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
        /// Rebuilds the offensive-foul turnover, passing the foul id to the constructor after the
        /// game action id.
        /// </summary>
        private static Domain.Events.Turnovers.OffensiveFoulTurnoverRegisteredEvent ToModel(BasketballDtos.Turnovers.OffensiveFoulTurnoverRegisteredEventDto dto)
        {
            if (dto == null)
                return null;

            var model = new Domain.Events.Turnovers.OffensiveFoulTurnoverRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.FoulId)
                {
                    SequenceNo = dto.SequenceNo,
                };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Rebuilds an edited steal. The ToDto direction copies PlayerId without a cast, while this
        /// direction casts it.
        /// </summary>
        private static Domain.Events.Turnovers.StealEditedEvent ToModel(BasketballDtos.Turnovers.StealEditedEventDto dto)
        {
            if (dto == null)
                return null;

            // PlayerId is cast to int for the constructor's player argument.
            var model = new Domain.Events.Turnovers.StealEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, (int)dto.PlayerId)
                {
                    SequenceNo = dto.SequenceNo,
                };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Rebuilds a registered steal. TurnoverId must come before the player in the constructor
        /// arguments.
        /// </summary>
        private static Domain.Events.Turnovers.StealRegisteredEvent ToModel(BasketballDtos.Turnovers.StealRegisteredEventDto dto)
        {
            if (dto == null)
                return null;

            // As in the edited-steal case, PlayerId is cast to int. SequenceNo is then set by the
            // initializer before the metadata helper runs.
            var model = new Domain.Events.Turnovers.StealRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.TurnoverId, (int)dto.PlayerId)
                {
                    SequenceNo = dto.SequenceNo,
                };
            SetEventMetadata(dto, model);
            return model;
        }
    }
}
