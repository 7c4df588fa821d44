using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    /// <summary>
    /// The free kick pitch location assigned event.
    /// </summary>
    [DataContract]
    public class FreeKickPitchLocationAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Gets or sets the pitch location.
        /// </summary>
        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        /// <summary>
        /// Parameterless constructor for DataContract deserialization.
        /// </summary>
        public FreeKickPitchLocationAssignedEvent()
        { }

        /// <summary>
        /// Sets only the pitch location. The base receives the fixture, the event time and the
        /// action id.
        /// </summary>
        public FreeKickPitchLocationAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, Location pitchLocation)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PitchLocation = pitchLocation;
        }
    }
}
