/*
 * Event carrying updated general details for a fixture as a GeneralGameInfo, stored as given with
 * the fixture id and event time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GeneralGameDetailsUpdatedEvent : Event
    {
        public GeneralGameInfo GameDetails { get; }

        public GeneralGameDetailsUpdatedEvent(string fixtureId, DateTime utcEventTime, GeneralGameInfo gameDetails) : base(fixtureId, utcEventTime)
        {
            GameDetails = gameDetails;
        }
    }
}
