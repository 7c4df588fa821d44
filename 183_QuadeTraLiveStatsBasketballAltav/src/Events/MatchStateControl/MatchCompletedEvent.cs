/*
 * Marks a fixture as completed, holding only the fixture id and the given UTC time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl
{
    public class MatchCompletedEvent : Event
    {
        public MatchCompletedEvent(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
