/*
 * Carries the starting player ids of both teams after an edit. The arrays are kept by reference,
 * not copied, so later changes the caller makes to them show through the event. The shorter
 * constructor stamps the event time with DateTime.UtcNow.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class StartingFiveEditedEvent : Event
    {
        public int[] Team1StartingFive { get; }
        public int[] Team2StartingFive { get; }

        public StartingFiveEditedEvent(
            string fixtureId, 
            DateTime utcEventTime, 
            int[] team1StartingFive, 
            int[] team2StartingFive) : base(fixtureId, utcEventTime)
        {
            Team1StartingFive = team1StartingFive;
            Team2StartingFive = team2StartingFive;
        }

        public StartingFiveEditedEvent(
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
