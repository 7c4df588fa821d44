/*
 * Event registering a foul-on game action. It links a foul's id and a player id, apart from the
 * event's own game action id.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    public class FoulOnRegisteredEvent : GameActionEvent
    {
        public int FoulId { get; }
        public int PlayerId { get; }

        public FoulOnRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int foulId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FoulId = foulId;
            PlayerId = playerId;
        }

        /// <summary>
        /// Overload that stamps the event with DateTime.UtcNow.
        /// </summary>
        public FoulOnRegisteredEvent(string fixtureId, int gameActionId, int foulId, int playerId) : this(fixtureId, DateTime.UtcNow,
            gameActionId, foulId, playerId)
        { }
    }
}
