/*
 * Counterpart of ClockStartedEvent with the same shape: a fixture, an explicit event time and the
 * clock state when the clock stopped.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Clock
{
    public class ClockStoppedEvent : Event
    {
        public ClockState ClockState { get; }

        public ClockStoppedEvent(string fixtureId, DateTime utcEventTime, ClockState clockState)
            : base(fixtureId, utcEventTime)
        {
            ClockState = clockState;
        }
    }
}
