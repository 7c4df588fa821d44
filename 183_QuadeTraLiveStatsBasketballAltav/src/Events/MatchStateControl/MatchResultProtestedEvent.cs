/*
 * Records a protest against the fixture's result, holding only the fixture id and the UTC event
 * time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl
{
    public class MatchResultProtestedEvent : Event
    {
        public MatchResultProtestedEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
