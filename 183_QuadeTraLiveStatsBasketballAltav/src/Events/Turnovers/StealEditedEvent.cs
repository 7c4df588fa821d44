/*
 * Sets a new player id on an existing steal game action, identified by its id. The shorter
 * constructor uses DateTime.UtcNow as the event time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers
{
    public class StealEditedEvent : GameActionEvent
    {
        public int PlayerId { get; }

        public StealEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        public StealEditedEvent(string fixtureId, int gameActionId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
