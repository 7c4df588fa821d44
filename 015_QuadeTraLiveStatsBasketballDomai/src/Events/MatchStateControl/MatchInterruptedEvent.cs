/*
 * Event that carries three values beyond the fixture id and UTC time kept by the Event base: a
 * period clock reading, a delay span and a MatchInterruptionReason. The constructor copies them
 * into get-only properties, so they cannot change after the event is built.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class MatchInterruptedEvent : Event
    {
        public TimeSpan PeriodClockTime { get; }

        public TimeSpan Delay { get; }

        public MatchInterruptionReason InterruptionReason { get; }

        public MatchInterruptedEvent(string fixtureId, DateTime utcEventTime, 
            TimeSpan periodClockTime, TimeSpan delay, MatchInterruptionReason interruptionReason)
            : base(fixtureId, utcEventTime)
        {
            PeriodClockTime = periodClockTime;
            Delay = delay;
            InterruptionReason = interruptionReason;
        }
    }
}
