/*
 * Assigns an existing field-goal game action to a player. Unlike FoulAllocatedEvent, PlayerId here
 * is a non-nullable int, so a missing player cannot be expressed. The shorter constructor stamps
 * DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FieldGoalAllocatedToPlayerEvent : GameActionEvent
    {
        public int PlayerId { get; }

        public FieldGoalAllocatedToPlayerEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        public FieldGoalAllocatedToPlayerEvent(string fixtureId, int gameActionId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
