/*
 * Registers a turnover game action caused by an offensive foul and stores the foul's id. The
 * shorter constructor stamps the event time with DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers
{
    public class OffensiveFoulTurnoverRegisteredEvent : GameActionEvent
    {
        public int FoulId { get; }

        public OffensiveFoulTurnoverRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int foulId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FoulId = foulId;
        }

        public OffensiveFoulTurnoverRegisteredEvent(string fixtureId, int gameActionId, int foulId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, foulId)
        {
        }
    }
}
