namespace QuadeTra.LiveStats.Football.Domain.Events.Corners
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The corner edited event.
    /// </summary>
    [DataContract]
    public class CornerEditedEvent : GameActionEditEvent
    {
        /// <summary>
        /// Gets or sets the pitch location.
        /// </summary>
        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the taken phase time.
        /// </summary>
        [DataMember(Name = "takenPhaseTime")]
        public TimeSpan TakenPhaseTime { get; set; }

        /// <summary>
        /// Gets or sets the taken location.
        /// </summary>
        [DataMember(Name = "takenLocation")]
        public Location TakenLocation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CornerEditedEvent"/> class.
        /// </summary>
        public CornerEditedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CornerEditedEvent"/> class.
        /// </summary>
        public CornerEditedEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            DateTime editTimeUtc,
            TimeSpan phaseTime,
            TimeSpan takenPhaseTime,
            Location takenLocation,
            TeamId teamId,
            Location pitchLocation)
            : base(fixtureId, utcEventTime, gameActionId, editTimeUtc, phaseTime)
        {
            // The parameter order, takenPhaseTime then takenLocation then teamId, differs from the
            // property order. Callers that pass arguments by position must follow the signature.
            TeamId = teamId;
            // For corners, pitchLocation holds the corner of the pitch assigned to the action.
            PitchLocation = pitchLocation;
            // Unlike the insert event, which carries game time, the edit carries phase time,
            // serialized as "takenPhaseTime".
            TakenPhaseTime = takenPhaseTime;
            TakenLocation = takenLocation;
        }
    }
}
