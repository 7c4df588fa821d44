/*
 * GameActionEvent that sets a player id on the existing game action named by gameActionId, with no
 * other data beyond what the base holds.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class BlockEditedEvent : GameActionEvent
    {
        public int PlayerId { get; }

        public BlockEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PlayerId = playerId;
        }

        /// <summary>
        /// Delegates to the main constructor with DateTime.UtcNow as the event time; no argument is
        /// checked in either constructor.
        /// </summary>
        public BlockEditedEvent(string fixtureId, int gameActionId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, playerId)
        {
        }
    }
}
