/*
 * Gives the bench location of each team in a fixture; both Location values are stored as given,
 * and the caller always supplies the event time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class TeamBenchLocationUpdatedEvent : Event
    {
        public Location Team1BenchLocation { get; }
        public Location Team2BenchLocation { get; }

        public TeamBenchLocationUpdatedEvent(string fixtureId, DateTime utcEventTime, Location team1BenchLocation, Location team2BenchLocation)
            : base(fixtureId, utcEventTime)
        {
            Team1BenchLocation = team1BenchLocation;
            Team2BenchLocation = team2BenchLocation;
        }
    }
}
