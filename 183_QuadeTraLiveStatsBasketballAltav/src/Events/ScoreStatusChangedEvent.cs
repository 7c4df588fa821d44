/*
 * Pairs a ScoreStatus with the GameActionTimeInfo of the action for one fixture. There is only one
 * constructor, so the caller must always supply the event time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class ScoreStatusChangedEvent : Event
    {
        public GameActionTimeInfo ActionTime { get; }
        public ScoreStatus Status { get; }

        public ScoreStatusChangedEvent(string fixtureId, DateTime utcEventTime, GameActionTimeInfo actionTime, ScoreStatus status)
            : base(fixtureId, utcEventTime)
        {
            ActionTime = actionTime;
            Status = status;
        }
    }
}
