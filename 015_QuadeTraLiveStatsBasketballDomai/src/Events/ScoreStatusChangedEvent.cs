/*
 * Event reporting a new ScoreStatus for a fixture, together with the game-action time it applies
 * to. Both values are stored unchanged and exposed read-only.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class ScoreStatusChangedEvent : Event
    {
        public ScoreStatusChangedEvent(string fixtureId, DateTime utcEventTime, GameActionTimeInfo actionTime, ScoreStatus status)
            : base(fixtureId, utcEventTime)
        {
            ActionTime = actionTime;
            Status = status;
        }

        public GameActionTimeInfo ActionTime { get; }
        public ScoreStatus Status { get; }
    }
}
