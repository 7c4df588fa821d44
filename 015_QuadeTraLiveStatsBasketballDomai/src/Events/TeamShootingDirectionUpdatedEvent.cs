/*
 * Event stating the Location each team shoots toward. Both teams are set in one event, so a single
 * event fully describes the directions. The two values are stored as passed, with no check that
 * they differ.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class TeamShootingDirectionUpdatedEvent : Event
    {
        public TeamShootingDirectionUpdatedEvent(string fixtureId,
                                                 DateTime utcEventTime,
                                                 Location team1ShootingDirection,
                                                 Location team2ShootingDirection)
            : base(fixtureId, utcEventTime)
        {
            Team1ShootingDirection = team1ShootingDirection;
            Team2ShootingDirection = team2ShootingDirection;
        }

        public Location Team1ShootingDirection { get; }
        public Location Team2ShootingDirection { get; }
    }
}
