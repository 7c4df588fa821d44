/*
 * Game-action event holding the new player id for the steal action gameActionId; it carries only
 * that player id. The shorter constructor stamps DateTime.UtcNow as the event time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers
{
    public class StealEditedEvent : GameActionEvent
    {
        public StealEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        public StealEditedEvent(string fixtureId, int gameActionId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }

        public int PlayerId { get; }
    }
}
