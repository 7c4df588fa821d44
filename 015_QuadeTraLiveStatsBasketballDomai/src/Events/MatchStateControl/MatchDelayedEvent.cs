/*
 * Event that adds a delay TimeSpan and a MatchStartDelayReason to the fixture id and UTC time kept
 * by the Event base; the constructor sets each of them once.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl
{
    public class MatchDelayedEvent : Event
    {
        public TimeSpan Delay { get; }

        public MatchStartDelayReason DelayReason { get; }

        public MatchDelayedEvent(string fixtureId, DateTime utcEventTime, TimeSpan delay, MatchStartDelayReason delayReason)
            : base(fixtureId, utcEventTime)
        {
            Delay = delay;
            DelayReason = delayReason;
        }
    }
}
