/*
 * Event carrying nothing beyond the fixture id and event time that its base class holds.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class FixtureClearedEvent : Event
    {
        public FixtureClearedEvent(string fixtureId, DateTime utcEventTime) : base(fixtureId, utcEventTime)
        {
        }
    }
}
