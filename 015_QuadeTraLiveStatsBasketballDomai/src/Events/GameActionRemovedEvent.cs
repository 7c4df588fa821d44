/*
 * Event recording that the game action with the given id was removed; the shorter constructor
 * fills the event time from DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GameActionRemovedEvent : GameActionEvent
    {
        public GameActionRemovedEvent(string fixtureId, DateTime utcEventTime, int gameActionId) : base(fixtureId, utcEventTime, gameActionId)
        {
        }

        public GameActionRemovedEvent(string fixtureId, int gameActionId) : base(fixtureId, DateTime.UtcNow, gameActionId)
        {
        }
    }
}
