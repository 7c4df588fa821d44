/*
 * Assigns a turnover game action to a player id; because PlayerId is nullable, null may be passed
 * and is stored as null.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers
{
    public class TurnoverAllocatedEvent : GameActionEvent
    {
        public int? PlayerId { get; }

        public TurnoverAllocatedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int? playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        public TurnoverAllocatedEvent(string fixtureId, int gameActionId, int? playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
