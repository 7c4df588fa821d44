/*
 * GameActionEvent that assigns a player id to the game action named by gameActionId, with no other
 * data beyond the base's fixture id, time and action id.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class FieldGoalAllocatedToPlayerEvent : GameActionEvent
    {
        public int PlayerId { get; }

        public FieldGoalAllocatedToPlayerEvent(
            string fixtureId, 
            DateTime utcEventTime, 
            int gameActionId,
            int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        /// <summary>
        /// Delegates with DateTime.UtcNow as utcEventTime; playerId is a plain int here, so this
        /// event always names a player, unlike FieldGoalEditedEvent, whose PlayerId is nullable.
        /// </summary>
        public FieldGoalAllocatedToPlayerEvent(
            string fixtureId,
            int gameActionId,
            int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
