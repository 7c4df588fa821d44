/*
 * Gives each team's shooting direction as a Location for one fixture. Both values are stored as
 * given, and no constructor fills in the event time automatically.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class TeamShootingDirectionUpdatedEvent : Event
    {
        public Location Team1ShootingDirection { get; }
        public Location Team2ShootingDirection { get; }

        public TeamShootingDirectionUpdatedEvent(
            string fixtureId,
            DateTime utcEventTime,
            Location team1ShootingDirection,
            Location team2ShootingDirection)
            : base(fixtureId, utcEventTime)
        {
            Team1ShootingDirection = team1ShootingDirection;
            Team2ShootingDirection = team2ShootingDirection;
        }
    }
}
