namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The free kick edited event.
    /// </summary>
    [DataContract]
    public class FreeKickEditedEvent : GameActionEditEvent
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
        /// Initializes a new instance of the <see cref="FreeKickEditedEvent"/> class.
        /// </summary>
        public FreeKickEditedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeKickEditedEvent"/> class.
        /// </summary>
        public FreeKickEditedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, DateTime editTimeUtc,
            TimeSpan phaseTime, 
            TeamId teamId, TimeSpan takenPhaseTime, Location takenLocation, Location pitchLocation, FreeKickReason reason,
            int? sufferedPlayerId, int? committedPlayerId)
            : base(fixtureId, utcEventTime, gameActionId, editTimeUtc, phaseTime)
        {
            // CausedByActionId is not a constructor parameter and stays null unless set
            // afterwards.
            TeamId = teamId;
            // Constructor arguments arrive in a different order from the assignments, so check by
            // name when adding parameters.
            PitchLocation = pitchLocation;
            TakenPhaseTime = takenPhaseTime;
            TakenLocation = takenLocation;
            SufferedPlayerId = sufferedPlayerId;
            // The non-nullable reason is widened into the nullable property, so events built here
            // always carry a reason. Only deserialized edits may lack one.
            Reason = reason;
            CommittedPlayerId = committedPlayerId;
        }
    }
}
