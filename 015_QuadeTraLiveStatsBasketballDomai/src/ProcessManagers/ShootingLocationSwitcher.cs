/*
 * Process manager that flips Team1's shooting direction at the period halfway through regulation.
 * It keeps the period count from the latest game rules and Team1's direction from the latest
 * direction update. When a regulation period numbered half the period count is confirmed, it
 * queues a command that sets Team1 to the opposite side. ResetState sets zero periods and an
 * undefined direction.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.ProcessManagers
{
    public class ShootingLocationSwitcher : QuadeTra.LiveStats.Domain.ProcessManagerBase
    {
        private int numberOfPeriods;
        private Location teamOneShootingDirection;

        protected override void ResetState()
        {
            numberOfPeriods = 0;
            teamOneShootingDirection = Location.Undefined;
        }

        public ShootingLocationSwitcher()
        {
            Dispatcher.Register<GameRulesUpdatedEvent>(this, Handle);
            Dispatcher.Register<TeamShootingDirectionUpdatedEvent>(this, Handle);
            Dispatcher.Register<PeriodConfirmedEvent>(this, Handle);
        }

        private void Handle(GameRulesUpdatedEvent @event)
        {
            if (@event.GameRules != null)
            {
                // A rules event without a rule set keeps the count from earlier.
                numberOfPeriods = @event.GameRules.NumberOfPeriods;
            }
        }

        private void Handle(TeamShootingDirectionUpdatedEvent @event)
        {
            teamOneShootingDirection = EventModelTranslator.Translate(@event.Team1ShootingDirection);
        }

        private void Handle(PeriodConfirmedEvent @event)
        {
            // Integer division: with 4 periods the switch happens on period 2 and with 3 on period
            // 1, while with 0 (no rules seen yet) it needs period 0.
            if (@event.Period.IsOvertime || @event.Period.Number != numberOfPeriods/2)
            {
                return;
            }

            // The command uses its own Location type, so each case maps to that type's value
            // explicitly.
            Commands.Location newTeamOneShootingDirection;
            switch (teamOneShootingDirection)
            {
                case Location.Left:
                    newTeamOneShootingDirection = Commands.Location.Right;
                    break;
                case Location.Right:
                    newTeamOneShootingDirection = Commands.Location.Left;
                    break;
                // No direction is known yet, so no command is issued.
                case Location.Undefined:
                    return;
                default:
                    // Any other Location value throws and no command is queued.
                    throw new InvalidOperationException(String.Format(Resources.TeamShootingDirectionNotSupported, teamOneShootingDirection));
            }

            var commandToIssue = new UpdateTeamShootingDirectionCommand(
                Guid.NewGuid(),
                @event.Metadata.CorrelationId,
                @event.FixtureId,
                Commands.TeamId.Team1,
                newTeamOneShootingDirection
                );
            QueueCommand(commandToIssue);
        }
    }
}
