/*
 * Base for events about one game action, adding the action id; its protected constructor means
 * only derived events instantiate it.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class GameActionEvent : Event
    {
        public int GameActionId { get; }
        
        protected GameActionEvent(string fixtureId, DateTime utcEventTime, int gameActionId) 
            : base(fixtureId, utcEventTime)
        {
            GameActionId = gameActionId;
        }
    }
}
