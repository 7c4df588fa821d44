/*
 * Event marking a fixture as cleared; it carries only the fixture id and event time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class FixtureClearedEvent : Event
    {
        public FixtureClearedEvent(string fixtureId, DateTime utcEventTime) : base(fixtureId, utcEventTime)
        {
        }
    }
}
