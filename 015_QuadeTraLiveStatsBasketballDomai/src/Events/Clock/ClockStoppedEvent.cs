/*
 * Event raised when a fixture's clock stops. It carries the ClockState snapshot for that moment
 * along with the event's UTC time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Clock
{
    public class ClockStoppedEvent : QuadeTra.LiveStats.Domain.Events.Event
    {
        public ClockState ClockState { get; }

        public ClockStoppedEvent(string fixtureId, DateTime utcEventTime, ClockState clockState) : base(fixtureId, utcEventTime)
        {
            ClockState = clockState;
        }
    }
}
