/*
 * Carries the new injury time of an injury time action edited in the log.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Clocks
{
    [DataContract]
    public class InjuryTimeEditedEvent : GameActionEditEvent
    {
        [DataMember(Name = "injuryTime")]
        public TimeSpan InjuryTime { get; set; }

        public InjuryTimeEditedEvent()
        {
        }

        /// <summary>
        /// Takes an edit time and a phase time where the added event takes a game time and actual
        /// time, and hands them to GameActionEditEvent.
        /// </summary>
        public InjuryTimeEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, DateTime editTimeUtc, TimeSpan phaseTime, TimeSpan injuryTime)
            : base(fixtureId, utcEventTime, gameActionId, editTimeUtc, phaseTime)
        {
            InjuryTime = injuryTime;
        }
    }
}
