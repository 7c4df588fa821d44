using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Corners
{
    /// <summary>
    /// The pitch corner assigned event.
    /// </summary>
    [DataContract]
    public class PitchCornerAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Gets or sets the pitch location.
        /// </summary>
        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PitchCornerAssignedEvent"/> class.
        /// </summary>
        public PitchCornerAssignedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PitchCornerAssignedEvent"/> class.
        /// </summary>
        public PitchCornerAssignedEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            Location pitchLocation)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            // The corner is carried as a Location and serialized as "pitchLocation", under the
            // same name the corner edit and insert events use.
            PitchLocation = pitchLocation;
        }
    }
}
