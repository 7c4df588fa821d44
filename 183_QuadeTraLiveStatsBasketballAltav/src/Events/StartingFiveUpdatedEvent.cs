/*
 * Carries both teams' starting player ids as an update, in the same shape as the edited event.
 * Each array is stored as passed, so changing it afterwards alters what the event holds. When the
 * event time is omitted, the constructor uses DateTime.UtcNow.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class StartingFiveUpdatedEvent : Event
    {
        public int[] Team1StartingFive { get; }

        public int[] Team2StartingFive { get; }

        public StartingFiveUpdatedEvent(
            string fixtureId,
            DateTime utcEventTime,
            int[] team1StartingFive,
            int[] team2StartingFive) : base(fixtureId, utcEventTime)
        {
            Team1StartingFive = team1StartingFive;
            Team2StartingFive = team2StartingFive;
        }

        public StartingFiveUpdatedEvent(
            string fixtureId,
            int[] team1StartingFive,
            int[] team2StartingFive) : this(
            fixtureId,
            DateTime.UtcNow,
            team1StartingFive,
            team2StartingFive)
        {
        }
    }
}
