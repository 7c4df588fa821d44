/*
 * Game-action event that links the game action gameActionId to the foul identified by FoulId. The
 * shorter constructor uses DateTime.UtcNow as the event time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers
{
    public class OffensiveFoulTurnoverRegisteredEvent : GameActionEvent
    {
        public OffensiveFoulTurnoverRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int foulId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FoulId = foulId;
        }

        public OffensiveFoulTurnoverRegisteredEvent(string fixtureId, int gameActionId, int foulId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, foulId)
        {
        }

        public int FoulId { get; }
    }
}
