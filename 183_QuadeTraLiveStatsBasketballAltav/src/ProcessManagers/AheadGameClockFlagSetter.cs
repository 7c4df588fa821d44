/*
 * Reacts to game events by queuing clock-flag commands for the same fixture. Clock start, stop and
 * adjustment events queue a command that flags later game events, using the clock state's UTC
 * timestamp and remaining time. Editing a single action, or changing its time, queues a command
 * that clears the flag for that action id alone. Editing a substitution group clears the flag for
 * the whole group. Each command gets a new id and carries the triggering event's correlation id
 * and user id. The class keeps no state between events.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.ProcessManagers
{
    public class AheadGameClockFlagSetter : ProcessManagerBase
    {
        public AheadGameClockFlagSetter()
        {
            Dispatcher.Register<ClockStartedEvent>(this, e => FlagFutureGameEvents(e, e.ClockState));
            Dispatcher.Register<ClockStoppedEvent>(this, e => FlagFutureGameEvents(e, e.ClockState));
            // An adjustment passes the clock state after the adjustment, so the flagging uses the
            // corrected remaining time.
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
        /// Left empty because every handler works only from the incoming event.
        /// </summary>
        protected override void ResetState()
        {
        }

        private void FlagFutureGameEvents(QuadeTra.LiveStats.Domain.Events.Event e, Events.Clock.ClockState clockState)
        {
            var command = new FlagFutureGameEventsCommand(
                e.FixtureId,
                Guid.NewGuid(),
                e.Metadata.CorrelationId,
                e.Metadata.UserId,
                clockState.TimeStampUtc,
                clockState.RemainingTime);

            QueueCommand(command);
        }
        
        /// <summary>
        /// Wraps the single id in an array for a command that takes a list of action ids.
        /// </summary>
        private void UnflagGameEvent(QuadeTra.LiveStats.Domain.Events.Event e, int gameEventId)
        {
            var command = new ClearAheadGameClockFlagCommand(
                e.FixtureId,
                Guid.NewGuid(),
                e.Metadata.CorrelationId,
                e.Metadata.UserId,
                new[] {gameEventId});

            QueueCommand(command);
        }

        private void UnflagSubstitutionGroup(SubstitutionGroupEditedEvent e)
        {
            var command = new ClearAheadGameClockFlagForSubstitutionGroupCommand(
                e.FixtureId,
                Guid.NewGuid(),
                e.Metadata.CorrelationId,
                e.Metadata.UserId,
                e.SubstitutionGroupId);

            QueueCommand(command);
        }
    }
}
