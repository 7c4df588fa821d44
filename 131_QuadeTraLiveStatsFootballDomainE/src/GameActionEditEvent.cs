using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// An action of the log edited; PhaseTime is its new time within its phase.
    /// </summary>
    [DataContract]
    public abstract class GameActionEditEvent : GameActionEvent
    {
        [DataMember(Name = "editTimeUtc")]
        public DateTime EditTimeUtc { get; set; }

        [DataMember(Name = "phaseTime")]
        public TimeSpan PhaseTime { get; set; }

        protected GameActionEditEvent()
        {
        }

        protected GameActionEditEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            DateTime editTimeUtc, TimeSpan phaseTime)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            EditTimeUtc = editTimeUtc;
            PhaseTime = phaseTime;
        }
    }
}
