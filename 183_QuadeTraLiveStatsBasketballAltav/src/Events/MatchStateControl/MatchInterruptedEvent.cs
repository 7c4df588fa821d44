/*
 * Records an interruption of play with three values: the period clock time, a delay length and an
 * interruption reason. All three are stored unchecked, alongside the fixture id and event time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl
{
    public class MatchInterruptedEvent : Event
    {
        public TimeSpan PeriodClockTime { get; }

        public TimeSpan Delay { get; }

        public MatchInterruptionReason InterruptionReason { get; }

        public MatchInterruptedEvent(string fixtureId, DateTime utcEventTime, TimeSpan periodClockTime, TimeSpan delay, MatchInterruptionReason interruptionReason)
            : base(fixtureId, utcEventTime)
        {
            PeriodClockTime = periodClockTime;
            Delay = delay;
            InterruptionReason = interruptionReason;
        }
    }
}
