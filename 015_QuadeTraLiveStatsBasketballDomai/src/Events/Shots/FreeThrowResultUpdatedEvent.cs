/*
 * GameActionEvent that carries only a succeeded flag for the game action named by gameActionId,
 * beyond the base's fixture id, time and action id.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class FreeThrowResultUpdatedEvent : GameActionEvent
    {
        public bool Succeeded { get; }

        public FreeThrowResultUpdatedEvent(
            string fixtureId, 
            DateTime utcEventTime, 
            int gameActionId,
            bool succeeded)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Succeeded = succeeded;
        }

        /// <summary>
        /// Same as the main constructor, but stamped with DateTime.UtcNow when the object is built.
        /// </summary>
        public FreeThrowResultUpdatedEvent(
            string fixtureId, 
            int gameActionId,
            bool succeeded)
            : this(fixtureId, DateTime.UtcNow, gameActionId, succeeded)
        {
        }
    }
}
