namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The free kick inserted event.
    /// </summary>
    [DataContract]
    public class FreeKickInsertedEvent : GameActionInsertedEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the pitch location.
        /// </summary>
        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        /// <summary>
        /// Gets or sets the taken location.
        /// </summary>
        [DataMember(Name = "takenLocation")]
        public Location TakenLocation { get; set; }

        /// <summary>
        /// Gets or sets the taken phase time.
        /// </summary>
        [DataMember(Name = "takenPhaseTime")]
        public TimeSpan TakenPhaseTime { get; set; }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        [DataMember(Name = "reason")]
        public FreeKickReason? Reason { get; set; }

        /// <summary>
        /// Gets or sets the suffered player id.
        /// </summary>
        [DataMember(Name = "sufferedPlayerId")]
        public int? SufferedPlayerId { get; set; }

        /// <summary>
        /// Gets or sets the committed player id.
        /// </summary>
        [DataMember(Name = "committedPlayerId")]
        public int? CommittedPlayerId { get; set; }

        /// <summary>
        /// Gets or sets the caused by action id.
        /// </summary>
        [DataMember(Name = "causedByActionId")]
        public int? CausedByActionId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeKickInsertedEvent"/> class.
        /// </summary>
        public FreeKickInsertedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeKickInsertedEvent"/> class.
        /// </summary>
        public FreeKickInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, DateTime insertTimeUtc,
            GameTime gameTime, GameActionRelativePosition gameActionRelativePosition,
            TeamId teamId, TimeSpan takenPhaseTime, Location takenLocation, Location pitchLocation, FreeKickReason reason,
            int? sufferedPlayerId, int? committedPlayerId)
            : base(fixtureId, utcEventTime, gameActionId, insertTimeUtc, gameTime, gameActionRelativePosition)
        {
            // As with the edit event, CausedByActionId is left null and must be set separately
            // when the kick comes from another action.
            TeamId = teamId;
            // The arguments are assigned by name and not in parameter order. Keep them matched
            // when reordering.
            PitchLocation = pitchLocation;
            TakenPhaseTime = takenPhaseTime;
            TakenLocation = takenLocation;
            SufferedPlayerId = sufferedPlayerId;
            // A reason is always present when built through this constructor, since the parameter
            // is non-nullable. Only deserialized events can have a null reason.
            Reason = reason;
            CommittedPlayerId = committedPlayerId;
        }
    }
}
