/*
 * Base event for placing a game action relative to another one; the protected constructor leaves
 * creation to derived events, which supply the anchor position.
 */
using QuadeTra.LiveStats.Core;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class GameActionInsertedEvent : GameActionEvent
    {
        public GameActionRelativePosition Position { get; }

        protected GameActionInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
                                          GameActionRelativePosition position) : base(fixtureId, utcEventTime,
            gameActionId)
        {
            Guard.ArgumentNotNull(position, nameof(position));
            Position = position;
        }
    }
}
