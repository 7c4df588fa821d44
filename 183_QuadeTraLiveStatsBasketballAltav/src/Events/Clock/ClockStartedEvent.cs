/*
 * Announces that the clock started, carrying the clock state at that point. The event time must be
 * passed in, since there is no UtcNow overload.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Clock
{
    public class ClockStartedEvent : Event
    {
        public ClockState ClockState { get; }

        public ClockStartedEvent(string fixtureId, DateTime utcEventTime, ClockState clockState) 
            : base(fixtureId, utcEventTime)
        {
            ClockState = clockState;
        }
    }
}
