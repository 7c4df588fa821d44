/*
 * Event carrying each team's starting player ids as int arrays. The shorter constructor uses
 * DateTime.UtcNow as the event time. Array length is not checked. The arrays are held by
 * reference, so later changes the caller makes to them are visible through this event.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class StartingFiveEditedEvent : Event
    {
        public StartingFiveEditedEvent(string fixtureId, DateTime utcEventTime, int[] team1StartingFive, int[] team2StartingFive)
            : base(fixtureId, utcEventTime)
        {
            Team1StartingFive = team1StartingFive;
            Team2StartingFive = team2StartingFive;
        }

        public StartingFiveEditedEvent(string fixtureId, int[] team1StartingFive, int[] team2StartingFive)
            : this(fixtureId, DateTime.UtcNow, team1StartingFive, team2StartingFive)
        {
        }

        public int[] Team1StartingFive { get; }
        public int[] Team2StartingFive { get; }
    }
}
