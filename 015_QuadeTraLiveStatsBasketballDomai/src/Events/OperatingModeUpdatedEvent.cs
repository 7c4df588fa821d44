/*
 * Event that publishes an OperatingModeInfo for a fixture. It passes the fixture id and event time
 * to the Event base and stores the mode object as given.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class OperatingModeUpdatedEvent : Event
    {
        public OperatingModeUpdatedEvent(string fixtureId, DateTime utcEventTime, OperatingModeInfo operatingMode)
            : base(fixtureId, utcEventTime)
        {
            OperatingMode = operatingMode;
        }

        public OperatingModeInfo OperatingMode { get; }
    }
}
