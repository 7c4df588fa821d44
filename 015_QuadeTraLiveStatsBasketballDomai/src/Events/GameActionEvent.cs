/*
 * Abstract base for events about one game action, adding that action's numeric id to the fixture
 * id and event time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public abstract class GameActionEvent : Event
    {
        public int GameActionId { get; }

        protected GameActionEvent(string fixtureId, DateTime utcEventTime, int gameActionId) : base(fixtureId, utcEventTime)
        {
            GameActionId = gameActionId;
        }
    }
}
