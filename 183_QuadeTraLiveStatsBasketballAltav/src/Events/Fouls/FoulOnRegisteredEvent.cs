/*
 * Records the player fouled and ties the foul's id to a separate game action id passed to the
 * base; FoulId and gameActionId are distinct values. The short overload stamps DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls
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

        public FoulOnRegisteredEvent(string fixtureId, int gameActionId, int foulId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, foulId, playerId)
        {
        }
    }
}
