/*
 * Tracks the number of periods from the game rules and team one's shooting direction from
 * direction updates. When the regulation period at half of the period count is confirmed, it
 * queues a command that flips Team1's direction. The two tracked fields are reset together, so
 * events for a new game start from a zero period count and an undefined direction.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Domain;

using Location = QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Location;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.ProcessManagers
{
    public class ShootingLocationSwitcher : ProcessManagerBase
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

        private void Handle(GameRulesUpdatedEvent theEvent)
        {
            // Null rules are ignored and keep the earlier period count.
            if (theEvent.GameRules != null)
            {
                numberOfPeriods = theEvent.GameRules.NumberOfPeriods;
            }
        }

        private void Handle(TeamShootingDirectionUpdatedEvent theEvent)
        {
            teamOneShootingDirection = theEvent.Team1ShootingDirection;
        }

        private void Handle(PeriodConfirmedEvent theEvent)
        {
            // Integer division picks the halftime period. For example, with 4 periods only period
            // 2 triggers, and with 5 periods 5/2 is also 2. Overtime periods never trigger.
            if (theEvent.Period.IsOvertime || theEvent.Period.Number != numberOfPeriods / 2)
            {
                return;
            }
            
            // Despite its name, this holds the opposite of team one's direction and is sent for
            // Team1 below.
            Location teamTwoShootingDirection;
            switch (teamOneShootingDirection)
            {
                case Location.Left:
                    teamTwoShootingDirection = Location.Right;
                    break;
                case Location.Right:
                    teamTwoShootingDirection = Location.Left;
                    break;
                // With no known direction there is nothing to flip, so no command is queued.
                case Location.Undefined:
                    return;
                default:
                    throw new InvalidOperationException(string.Format(Resources.TeamShootingDirectionNotSupported, teamOneShootingDirection));
            }
            
            // The argument order here starts with the command id, unlike the commands in the
            // clock-flag process manager, which start with the fixture id.
            var command = new UpdateTeamShootingDirectionCommand(
                Guid.NewGuid(),
                theEvent.Metadata.CorrelationId,
                theEvent.FixtureId,
                TeamId.Team1,
                teamTwoShootingDirection);

            QueueCommand(command);
        }
    }
}
