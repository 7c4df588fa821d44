/*
 * Records that a foul game action is assigned to a player. PlayerId is nullable, so null is a
 * valid value. The shorter constructor stamps the current UTC time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls
{
    public class FoulAllocatedEvent : GameActionEvent
    {
        public int? PlayerId { get; }

        public FoulAllocatedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int? playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        public FoulAllocatedEvent(string fixtureId, int gameActionId, int? playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
