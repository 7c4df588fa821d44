namespace QuadeTra.LiveStats.Football.Domain.Events.Substitutions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The substitution registered event.
    /// </summary>
    [DataContract]
    public class SubstitutionRegisteredEvent : GameActionRegistrationEvent
    {
        /// <summary>
        /// Gets or sets the team id.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the player id.
        /// </summary>
        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is out of substitution.
        /// </summary>
        [DataMember(Name = "isOut")]
        public bool IsOut { get; set; }

        /// <summary>
        /// Parameterless constructor for DataContract deserialization.
        /// </summary>
        public SubstitutionRegisteredEvent()
        { }

        /// <summary>
        /// Registers a single player on one side of a substitution. IsOut picks the side, so a full
        /// substitution takes two events with the same action id.
        /// </summary>
        public SubstitutionRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameTime gameTime, DateTime actualTimeUtc,
            TeamId teamId, int playerId, bool isOut)
            : base(fixtureId, utcEventTime, gameActionId, gameTime, actualTimeUtc)
        {
            // Only the team, the player and the side are stored here. Timing and the action id go
            // to the base.
            TeamId = teamId;
            PlayerId = playerId;
            IsOut = isOut;
        }
    }
}
