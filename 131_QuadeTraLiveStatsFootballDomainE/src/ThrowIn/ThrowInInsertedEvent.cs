/*
 * Carries a newly inserted throw-in: its team, the award and taken locations, and the taken phase
 * time. The game time and relative position go to the inserted-event base.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.ThrowIn
{
    [DataContract]
    public class ThrowInInsertedEvent : GameActionInsertedEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "throwInLocation")]
        public Location ThrowInLocation { get; set; }

        [DataMember(Name = "takenLocation")]
        public Location TakenLocation { get; set; }

        [DataMember(Name = "takenPhaseTime")]
        public TimeSpan TakenPhaseTime { get; set; }

        public ThrowInInsertedEvent()
        {
        }

        /// <summary>
        /// The argument order differs from ThrowInEditedEvent, because takenPhaseTime comes last
        /// here, after both locations; the two locations share the type Location, so swapping them
        /// also compiles silently.
        /// </summary>
        public ThrowInInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, DateTime insertTimeUtc, GameTime gameTime, GameActionRelativePosition gameActionRelativePosition, TeamId teamId, Location throwInLocation, Location takenLocation, TimeSpan takenPhaseTime)
            : base(fixtureId, utcEventTime, gameActionId, insertTimeUtc, gameTime, gameActionRelativePosition)
        {
            TeamId = teamId;
            ThrowInLocation = throwInLocation;
            TakenLocation = takenLocation;
            TakenPhaseTime = takenPhaseTime;
        }
    }
}
