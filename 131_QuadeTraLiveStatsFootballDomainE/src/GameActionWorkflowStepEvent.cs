using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// A detail assigned to an action already in the log (location, player, outcome ...).
    /// </summary>
    [DataContract]
    public abstract class GameActionWorkflowStepEvent : GameActionEvent
    {
        protected GameActionWorkflowStepEvent()
        {
        }

        protected GameActionWorkflowStepEvent(string fixtureId, DateTime utcEventTime, int gameActionId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
        }
    }
}
