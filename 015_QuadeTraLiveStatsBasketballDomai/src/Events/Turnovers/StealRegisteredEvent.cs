/*
 * Game-action event for a steal, linking the steal's action id to a turnover through TurnoverId
 * and naming the player. TurnoverId and PlayerId are both int, so swapping them at a call site
 * still compiles.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers
{
    public class StealRegisteredEvent : GameActionEvent
    {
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

        public int TurnoverId { get; }
        public int PlayerId { get; }
    }
}
