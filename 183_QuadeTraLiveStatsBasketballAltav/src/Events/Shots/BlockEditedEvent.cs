/*
 * Changes the player credited on an existing block game action, identified by gameActionId. The
 * shorter constructor stamps DateTime.UtcNow as the event time. Neither constructor validates the
 * player id.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class BlockEditedEvent : GameActionEvent
    {
        public int PlayerId { get; }

        public BlockEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        public BlockEditedEvent(string fixtureId, int gameActionId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
