/*
 * Sets the turnover subtype of an existing game action, identified by its id, and stores the
 * subtype as given. The shorter constructor takes the event time from DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Turnovers
{
    public class TurnoverTypeAssignedEvent : GameActionEvent
    {
        public ActionSubtype TurnoverType { get; }

        public TurnoverTypeAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, ActionSubtype turnoverType)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            TurnoverType = turnoverType;
        }

        public TurnoverTypeAssignedEvent(string fixtureId, int gameActionId, ActionSubtype turnoverType)
            : this(fixtureId, DateTime.UtcNow, gameActionId, turnoverType)
        {
        }
    }
}
