/*
 * Changes the player a foul was committed on for one foul action. The player id is a plain int, so
 * this event cannot clear it.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls
{
    public class FoulOnEditedEvent : GameActionEvent
    {
        public int PlayerId { get; }

        public FoulOnEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        public FoulOnEditedEvent(string fixtureId, int gameActionId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
