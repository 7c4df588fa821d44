/*
 * Converts basketball event data-transfer objects into domain events and back, covering score
 * status, starting fives, statisticians, team details, the game clock, action flags and foul
 * allocation. Each converter returns null for null input, builds its target with the
 * event-specific fields, carries SequenceNo across, and then calls SetEventMetadata or
 * SetEventDtoMetadata to copy the metadata shared by all events. Nested values such as clock
 * states, team ids, members and flags go through other ToModel or ToDto overloads, which the
 * compiler picks by argument type. Null collections stay null through the null-conditional
 * operator instead of becoming empty.
 */
#region

using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events.Clock;
using QuadeTra.LiveStats.Basketball.Domain.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Domain.Events.Fouls;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;
using ClockStateDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock.ClockStateDto;
using EventDto = QuadeTra.LiveStats.DataContracts.Events.EventDto;

#endregion

#pragma warning disable 1591

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        // ReSharper disable once MemberCanBePrivate.Global
        private static ScoreStatusChangedEvent ToModel(ScoreStatusChangedEventDto dto)
        {
            // A null DTO returns null instead of throwing, so callers can pass optional events
            // straight through.
            if (dto == null) return null;
            var result =
                new ScoreStatusChangedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.ActionTime), ToModel(dto.Status))
                {
                    SequenceNo = dto.SequenceNo
                };
            // Shared metadata is copied only after the event-specific fields are set, in the same
            // step every converter here takes.
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static StartingFiveEditedEvent ToModel(StartingFiveEditedEventDto dto)
        {
            if (dto == null) return null;
            // Each starting-five entry is cast to int, and ToArray runs the cast at once, so the
            // event receives a fixed array; a null list on either team gives a null array for that
            // team only.
            var result = new StartingFiveEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.Team1StartingFive?.Select(x => (int)x).ToArray(),
                dto.Team2StartingFive?.Select(x => (int)x).ToArray()) {SequenceNo = dto.SequenceNo};
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static StartingFiveUpdatedEvent ToModel(StartingFiveUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // Same mapping as the edited event: each team's list is cast to int and turned into an
            // array independently, and a missing team list stays null.
            var result = new StartingFiveUpdatedEvent(dto.FixtureId, dto.UtcEventTime, dto.Team1StartingFive?.Select(x => (int)x).ToArray(),
                dto.Team2StartingFive?.Select(x => (int)x).ToArray()) {SequenceNo = dto.SequenceNo};
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static StatisticiansUpdatedEvent ToModel(StatisticiansUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // Statisticians are passed as a lazy Select without ToArray, so each ToModel call runs
            // only when the sequence is enumerated.
            var result = new StatisticiansUpdatedEvent(dto.FixtureId, dto.UtcEventTime, dto.Statisticians?.Select(ToModel))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static TeamBenchLocationUpdatedEvent ToModel(TeamBenchLocationUpdatedEventDto dto)
        {
            if (dto == null) return null;
            var result =
                new TeamBenchLocationUpdatedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.Team1BenchLocation),
                    ToModel(dto.Team2BenchLocation))
                {
                    SequenceNo = dto.SequenceNo
                };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static TeamGeneralInfoUpdatedEvent ToModel(TeamGeneralInfoUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // The team id and the team info both go through ToModel overloads rather than being
            // copied directly.
            var result = new TeamGeneralInfoUpdatedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.TeamId),
                ToModel(dto.TeamInfo))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static TeamMembersUpdatedEvent ToModel(TeamMembersUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // Members are converted one by one and turned into an array here, so all member
            // conversion happens while this event is being built.
            var result = new TeamMembersUpdatedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.TeamId),
                dto.Members?.Select(x => ToModel(x)).ToArray())
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static TeamPlayersUpdatedEvent ToModel(TeamPlayersUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // Besides the players array, the shirt set is converted through its own overload and
            // given to the constructor.
            var result = new TeamPlayersUpdatedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.TeamId),
                dto.Players?.Select(x => ToModel(x)).ToArray(), ToModel(dto.ShirtSet))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static TeamShootingDirectionUpdatedEvent ToModel(TeamShootingDirectionUpdatedEventDto dto)
        {
            if (dto == null) return null;
            // The two teams' shooting directions are converted independently and passed in team
            // order.
            var result = new TeamShootingDirectionUpdatedEvent(dto.FixtureId, dto.UtcEventTime,
                ToModel(dto.Team1ShootingDirection), ToModel(dto.Team2ShootingDirection))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private new static ClockStateDto ToDto(ClockState model)
        {
            // The new modifier hides an inherited member with the same signature, so calls to
            // ToDto(ClockState) in this class use this version.
            if (model == null) return null;
            // The remaining time, running flag and timestamp are copied as they are, so a DTO
            // reflects the clock state at exactly that timestamp.
            return new ClockStateDto {TimeStampUtc = model.TimeStampUtc, RemainingTime = model.RemainingTime, IsRunning = model.IsRunning};
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static ClockAdjustedEventDto ToDto(ClockAdjustedEvent model)
        {
            if (model == null) return null;
            // The clock state after the change goes through ToDto(ClockState), while Adjustment is
            // copied unchanged.
            var result = new ClockAdjustedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                ClockStateAfterAdjustment = ToDto(model.ClockStateAfterAdjustment),
                Adjustment = model.Adjustment
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static ClockStartedEventDto ToDto(ClockStartedEvent model)
        {
            if (model == null) return null;
            // Started and stopped events share this shape: the clock state they carry is converted
            // by ToDto(ClockState), so a null state stays null.
            var result = new ClockStartedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                ClockState = ToDto(model.ClockState)
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static ClockStoppedEventDto ToDto(ClockStoppedEvent model)
        {
            if (model == null) return null;
            var result = new ClockStoppedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                ClockState = ToDto(model.ClockState)
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        /// <summary>
        /// Rebuilds a clock state through its constructor with the three DTO values, mirroring
        /// ToDto(ClockState) above.
        /// </summary>
        private new static ClockState ToModel(ClockStateDto dto)
        {
            if (dto == null) return null;
            return new ClockState(dto.TimeStampUtc, dto.RemainingTime, dto.IsRunning);
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static ClockAdjustedEvent ToModel(ClockAdjustedEventDto dto)
        {
            if (dto == null) return null;
            // The reverse of the adjusted-event ToDto: the clock state is rebuilt and Adjustment
            // is passed unchanged to the constructor.
            var result = new ClockAdjustedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.ClockStateAfterAdjustment),
                dto.Adjustment)
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static ClockStartedEvent ToModel(ClockStartedEventDto dto)
        {
            if (dto == null) return null;
            // SequenceNo is not a constructor argument, so it is set in the initializer; it is
            // still in place before SetEventMetadata runs.
            var result = new ClockStartedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.ClockState))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        private static ClockStoppedEvent ToModel(ClockStoppedEventDto dto)
        {
            if (dto == null) return null;
            var result = new ClockStoppedEvent(dto.FixtureId, dto.UtcEventTime, ToModel(dto.ClockState))
            {
                SequenceNo = dto.SequenceNo
            };
            SetEventMetadata(dto, result);
            return result;
        }

        // ReSharper disable MemberCanBePrivate.Global
        private static GameActionFlagsDto ToDto(GameActionFlags model)
        {
            // Each flag goes through the ToDto overload for its element type and is gathered into
            // an array; a null Flags stays null while GameActionId is still copied.
            return model == null
                ? null
                : new GameActionFlagsDto {GameActionId = model.GameActionId, Flags = model.Flags?.Select(ToDto).ToArray()};
        }

        private static GameActionsFlagsModifiedEventDto ToDto(GameActionsFlagsModifiedEvent model)
        {
            if (model == null) return null;
            var result = new GameActionsFlagsModifiedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionsWithFlagsUpdated = model.GameActionsWithFlagsUpdated?.Select(ToDto).ToArray()
            };
            SetEventDtoMetadata(model, result);
            return result;
        }

        private static GameActionFlags ToModel(GameActionFlagsDto dto)
        {
            // Unlike the DTO direction, the flags are passed as a lazy sequence with no array, so
            // ToModel runs for each flag when the model enumerates them.
            return dto == null ? null : new GameActionFlags(dto.GameActionId, dto.Flags?.Select(ToModel));
        }

        private static GameActionsFlagsModifiedEvent ToModel(GameActionsFlagsModifiedEventDto dto)
        {
            if (dto == null) return null;
            // The updated entries are also passed lazily, and each one goes through
            // ToModel(GameActionFlagsDto) when it is enumerated.
            var result = new GameActionsFlagsModifiedEvent(dto.FixtureId, dto.UtcEventTime,
                dto.GameActionsWithFlagsUpdated?.Select(ToModel)) {SequenceNo = dto.SequenceNo};
            SetEventMetadata(dto, result);
            return result;
        }

        private static FoulAllocatedEventDto ToDto(FoulAllocatedEvent model)
        {
            if (model == null) return null;
            // The game action and player ids are copied directly with no conversion, so the DTO
            // refers to the same action and player as the model.
            var result = new FoulAllocatedEventDto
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
    }
}
