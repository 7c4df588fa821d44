namespace QuadeTra.LiveStats.Football.Domain.Events.Corners
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The corner inserted event.
    /// </summary>
    [DataContract]
    public class CornerInsertedEvent : GameActionInsertedEvent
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
        /// Gets or sets the taken game time.
        /// </summary>
        [DataMember(Name = "takenGameTime")]
        public TimeSpan TakenGameTime { get; set; }

        /// <summary>
        /// Gets or sets the taken location.
        /// </summary>
        [DataMember(Name = "takenLocation")]
        public Location TakenLocation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CornerInsertedEvent"/> class.
        /// </summary>
        public CornerInsertedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CornerInsertedEvent"/> class.
        /// </summary>
        public CornerInsertedEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            DateTime insertTimeUtc,
            GameTime gameTime,
            TimeSpan takenGameTime,
            Location takenLocation,
            TeamId teamId,
            Location pitchCorner,
            GameActionRelativePosition gameActionRelativePosition)
            : base(fixtureId, utcEventTime, gameActionId, insertTimeUtc, gameTime, gameActionRelativePosition)
        {
            // The pitchCorner parameter is stored in PitchLocation and serialized as
            // "pitchLocation", to match the edit and assigned events.
            TeamId = teamId;
            PitchLocation = pitchCorner;
            // Serialized as "takenGameTime", whereas CornerEditedEvent uses "takenPhaseTime".
            // Consumers must read the member that belongs to each event type.
            TakenGameTime = takenGameTime;
            TakenLocation = takenLocation;
        }
    }
}
