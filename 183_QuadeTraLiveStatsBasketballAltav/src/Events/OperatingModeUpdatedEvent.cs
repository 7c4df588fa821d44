/*
 * Wraps an OperatingModeInfo in an Event for one fixture; the base takes the fixture id and event
 * time, and the info object is stored as given.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class OperatingModeUpdatedEvent : Event
    {
        public OperatingModeInfo OperatingMode { get; }

        public OperatingModeUpdatedEvent(string fixtureId, DateTime utcEventTime, OperatingModeInfo operatingMode)
            : base(fixtureId, utcEventTime)
        {
            OperatingMode = operatingMode;
        }
    }
}
