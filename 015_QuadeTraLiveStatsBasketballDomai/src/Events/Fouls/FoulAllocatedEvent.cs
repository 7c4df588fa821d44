/*
 * Event that assigns a foul game action to a player. PlayerId is nullable, so the foul can carry
 * no player.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    public class FoulAllocatedEvent : GameActionEvent
    {
        public int? PlayerId { get; }

        public FoulAllocatedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int? playerId) : base(fixtureId,
            utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        /// <summary>
        /// Overload that stamps the event with DateTime.UtcNow.
        /// </summary>
        public FoulAllocatedEvent(string fixtureId, int gameActionId, int? playerId) : this(fixtureId, DateTime.UtcNow, gameActionId,
            playerId)
        { }
    }
}
