/*
 * Abstract base for events that insert a game action, recording where it goes relative to another
 * action through a GameActionRelativePosition, which Guard checks before it is stored.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public abstract class GameActionInsertedEvent : GameActionEvent
    {
        public GameActionRelativePosition Position { get; }

        protected GameActionInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionRelativePosition position)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Guard.ArgumentNotNull(position, nameof(position));

            Position = position;
        }
    }
}
