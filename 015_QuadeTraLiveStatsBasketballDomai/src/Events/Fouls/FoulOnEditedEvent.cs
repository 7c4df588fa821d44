/*
 * Event replacing the player id recorded on a foul-on game action. Unlike FoulAllocatedEvent, the
 * id is a non-nullable int.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    public class FoulOnEditedEvent : GameActionEvent
    {
        public int PlayerId { get; }

        public FoulOnEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId) : base(fixtureId, utcEventTime,
            gameActionId)
        {
            PlayerId = playerId;
        }

        /// <summary>
        /// Overload that stamps the event with DateTime.UtcNow.
        /// </summary>
        public FoulOnEditedEvent(string fixtureId, int gameActionId, int playerId) : this(fixtureId, DateTime.UtcNow, gameActionId,
            playerId)
        { }
    }
}
