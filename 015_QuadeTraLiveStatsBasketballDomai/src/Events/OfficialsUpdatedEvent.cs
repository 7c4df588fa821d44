/*
 * Event carrying the officials of a fixture as an array. The array is kept by reference rather
 * than copied, and it is not checked for null.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class OfficialsUpdatedEvent : Event
    {
        public OfficialsUpdatedEvent(string fixtureId, DateTime utcEventTime, OfficialInfo[] officials)
            : base(fixtureId, utcEventTime)
        {
            Officials = officials;
        }

        public OfficialInfo[] Officials { get; }
    }
}
