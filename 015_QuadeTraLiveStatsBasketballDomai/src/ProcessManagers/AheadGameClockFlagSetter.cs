/*
 * Process manager that answers clock and edit events by queuing commands about the
 * ahead-of-game-clock flag. When the clock starts, stops or is adjusted, it queues a command to
 * flag game events using the clock's time stamp and remaining time. When a single game action is
 * edited or given a new time, or a substitution group is edited, it queues a command to clear the
 * flag for that action or group. It keeps no state, and each command gets a new Guid plus the
 * correlation id of the event that triggered it.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events.Clock;
using QuadeTra.LiveStats.Basketball.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Events.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers;

namespace QuadeTra.LiveStats.Basketball.Domain.ProcessManagers
{
    public class AheadGameClockFlagSetter : ProcessManagerBase
    {
        public AheadGameClockFlagSetter()
        {
            Dispatcher.Register<ClockStartedEvent>(this, e => FlagFutureGameEvents(e, e.ClockState));
            Dispatcher.Register<ClockStoppedEvent>(this, e => FlagFutureGameEvents(e, e.ClockState));
            // For an adjustment the clock state after the change is used, so flagging follows the
            // corrected clock.
            Dispatcher.Register<ClockAdjustedEvent>(this, e => FlagFutureGameEvents(e, e.ClockStateAfterAdjustment));

            Dispatcher.Register<FieldGoalEditedEvent>(this, e => UnflagGameEvent(e, e.GameActionId));
            Dispatcher.Register<FoulEditedEvent>(this, e => UnflagGameEvent(e, e.GameActionId));
            Dispatcher.Register<FreeThrowEditedEvent>(this, e => UnflagGameEvent(e, e.GameActionId));
            Dispatcher.Register<JumpBallEditedEvent>(this, e => UnflagGameEvent(e, e.GameActionId));
            Dispatcher.Register<ReboundEditedEvent>(this, e => UnflagGameEvent(e, e.GameActionId));
            Dispatcher.Register<TimeoutEditedEvent>(this, e => UnflagGameEvent(e, e.GameActionId));
            Dispatcher.Register<TurnoverEditedEvent>(this, e => UnflagGameEvent(e, e.GameActionId));
            Dispatcher.Register<GameActionTimeModifiedEvent>(this, e => UnflagGameEvent(e, e.GameActionId));

            Dispatcher.Register<SubstitutionGroupEditedEvent>(this, UnflagSubstitutionGroup);
        }

        /// <summary>
        /// Left empty because the handlers read only the incoming event and hold no fields.
        /// </summary>
        protected override void ResetState()
        {
        }

        private void FlagFutureGameEvents(Event @event, Events.Clock.ClockState clockState)
        {
            // Only this flagging command carries the user id from the event metadata; the two
            // clearing commands do not.
            var command = new FlagFutureGameEventsCommand(
                @event.FixtureId,
                Guid.NewGuid(),
                @event.Metadata.CorrelationId,
                @event.Metadata.UserId,
                clockState.TimeStampUtc,
                clockState.RemainingTime);
            QueueCommand(command);
        }

        private void UnflagGameEvent(Event @event, int gameEventId)
        {
            // The single edited id is wrapped in an array because the command takes a list of ids.
            var command = new ClearAheadGameClockFlagCommand(
                @event.FixtureId,
                Guid.NewGuid(),
                @event.Metadata.CorrelationId,
                new[] { gameEventId });
            QueueCommand(command);
        }

        private void UnflagSubstitutionGroup(SubstitutionGroupEditedEvent @event)
        {
            // Clears by substitution group id rather than by listing the actions in the group.
            var command = new ClearAheadGameClockFlagForSubstitutionGroupCommand(
                @event.FixtureId,
                Guid.NewGuid(),
                @event.Metadata.CorrelationId,
                @event.SubstitutionGroupId);
            QueueCommand(command);
        }
    }
}
