/*
 * Game-action event that sets the ActionSubtype of the turnover action gameActionId and carries
 * nothing else. The shorter constructor fills the event time with DateTime.UtcNow, while the
 * longer one takes it from the caller.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers
{
    public class TurnoverTypeAssignedEvent : GameActionEvent
    {
        public TurnoverTypeAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, ActionSubtype turnoverType)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            TurnoverType = turnoverType;
        }

        public TurnoverTypeAssignedEvent(string fixtureId, int gameActionId, ActionSubtype turnoverType)
            : this(fixtureId, DateTime.UtcNow, gameActionId, turnoverType)
        {
        }

        public ActionSubtype TurnoverType { get; }
    }
}
