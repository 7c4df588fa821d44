/*
 * Game-action event assigning a player to the turnover action gameActionId. PlayerId is nullable,
 * so null is allowed and means no player is named. The shorter constructor uses DateTime.UtcNow as
 * the event time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers
{
    public class TurnoverAllocatedEvent : GameActionEvent
    {
        public TurnoverAllocatedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int? playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        public TurnoverAllocatedEvent(string fixtureId, int gameActionId, int? playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }

        public int? PlayerId { get; }
    }
}
