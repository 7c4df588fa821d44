/*
 * Event naming a game action to remove by its id; the shorter constructor stamps the event with
 * the current UTC time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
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
