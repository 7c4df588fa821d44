/*
 * Registers a steal as a game action that is tied to a turnover by its id and names the player by
 * id. Both ids are plain ints, and the shorter constructor uses DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers
{
    public class StealRegisteredEvent : GameActionEvent
    {
        public int TurnoverId { get; }
        public int PlayerId { get; }

        public StealRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int turnoverId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            TurnoverId = turnoverId;
            PlayerId = playerId;
        }

        public StealRegisteredEvent(string fixtureId, int gameActionId, int turnoverId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, turnoverId, playerId)
        {
        }
    }
}
