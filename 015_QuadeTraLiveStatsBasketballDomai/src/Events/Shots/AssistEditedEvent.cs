/*
 * GameActionEvent that sets a player id on the game action named by gameActionId; the base takes
 * the fixture id, event time and action id.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class AssistEditedEvent : GameActionEvent
    {
        public int PlayerId { get; }

        public AssistEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        /// <summary>
        /// Same as the main constructor, but the event time is DateTime.UtcNow when the object is
        /// built.
        /// </summary>
        public AssistEditedEvent(string fixtureId, int gameActionId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
