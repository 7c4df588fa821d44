/*
 * Carries the new values of an edited throw-in: its team, where the throw was awarded and where it
 * was taken, and the phase time it was taken, on top of the edit data held by the base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.ThrowIn
{
    [DataContract]
    public class ThrowInEditedEvent : GameActionEditEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "takenPhaseTime")]
        public TimeSpan TakenPhaseTime { get; set; }

        [DataMember(Name = "throwInLocation")]
        public Location ThrowInLocation { get; set; }

        [DataMember(Name = "takenLocation")]
        public Location TakenLocation { get; set; }

        public ThrowInEditedEvent()
        {
        }

        /// <summary>
        /// phaseTime goes to the base while takenPhaseTime stays here; both are TimeSpan, so
        /// swapping them compiles without error.
        /// </summary>
        public ThrowInEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, DateTime editTimeUtc, TimeSpan phaseTime, TeamId teamId, TimeSpan takenPhaseTime, Location throwInLocation, Location takenLocation)
            : base(fixtureId, utcEventTime, gameActionId, editTimeUtc, phaseTime)
        {
            TeamId = teamId;
            TakenPhaseTime = takenPhaseTime;
            ThrowInLocation = throwInLocation;
            TakenLocation = takenLocation;
        }
    }
}
