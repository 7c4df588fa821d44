/*
 * Event giving the bench Location of team 1 and team 2 in one message, so both sides are always
 * stated together. The values are stored as passed.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class TeamBenchLocationUpdatedEvent : Event
    {
        public TeamBenchLocationUpdatedEvent(string fixtureId, DateTime utcEventTime, Location team1BenchLocation, Location team2BenchLocation)
            : base(fixtureId, utcEventTime)
        {
            Team1BenchLocation = team1BenchLocation;
            Team2BenchLocation = team2BenchLocation;
        }

        public Location Team1BenchLocation { get; }
        public Location Team2BenchLocation { get; }
    }
}
