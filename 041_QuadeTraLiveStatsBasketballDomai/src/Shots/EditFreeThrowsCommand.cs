using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    /// <summary>
    /// Free throws edited after the fact, tied to a foul by FoulId. Like the other commands here,
    /// it has a DataContract attribute, so the serializer goes by the DataMember settings.
    /// </summary>
    [DataContract]
    public sealed class EditFreeThrowsCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "foulId")]
        public int? FoulId { get; set; }

        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public long PlayerId { get; set; }

        /// <summary>
        /// One entry per attempt in shot order, true when made. For example [true, false] is two
        /// attempts with the first made.
        /// </summary>
        [DataMember(IsRequired = true, Name = "freeThrows")]
        public bool[] FreeThrows { get; set; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        [DataMember(IsRequired = false, Name = "reboundTeamId")]
        public TeamId ReboundTeamId { get; set; }

        [DataMember(IsRequired = false, Name = "reboundPlayerId")]
        public long? ReboundPlayerId { get; set; }

        /// <summary>
        /// EmitDefaultValue is false, so a false value is left out of the output. A reader has to
        /// treat a missing value as false.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isDeadBallRebound", EmitDefaultValue = false)]
        public bool IsDeadBallRebound { get; set; }

        [DataMember(IsRequired = false, Name = "reboundTime")]
        public ClockTime ReboundTime { get; set; }

        [DataMember(IsRequired = false, Name = "assistPlayerId")]
        public long? AssistPlayerId { get; set; }

        /// <summary>
        /// This is used only internally and never sent by the client.
        /// </summary>
        [DataMember(IsRequired = false, Name = "setId")]
        public Guid SetId { get; set; }

        /// <summary>
        /// This is used only internally and never sent by the client.
        /// </summary>
        [DataMember(IsRequired = false, Name = "awardedFreeThrows")]
        public Domain.Commands.Fouls.AwardedFreeThrows AwardedFreeThrows { get; set; }

        /// <summary>
        /// This is used only internally and never sent by the client.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isFlaggedForReview")]
        public bool? IsFlaggedForReview { get; set; }

        /// <summary>
        /// The parameterless constructor lets the serializer build the object before it fills in
        /// the members.
        /// </summary>
        public EditFreeThrowsCommand() { }
        
        /// <summary>
        /// The constructor sets neither IsDeadBallRebound nor AssistPlayerId's companion internal
        /// fields. AwardedFreeThrows and IsFlaggedForReview keep their defaults until set on their
        /// own.
        /// </summary>
        public EditFreeThrowsCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int? foulId,
            ClockTime clockTime,
            TeamId teamId,
            long playerId,
            bool[] freeThrows,
            bool isFastBreak,
            TeamId reboundTeamId,
            long? reboundPlayerId,
            ClockTime reboundTime,
            long? assistPlayerId,
            Guid setId)
            : base(commandId, correlationId, fixtureId)
        {
            this.FoulId = foulId;
            this.ClockTime = clockTime;
            this.TeamId = teamId;
            this.PlayerId = playerId;
            this.FreeThrows = freeThrows;
            this.IsFastBreak = isFastBreak;
            this.ReboundTeamId = reboundTeamId;
            this.ReboundPlayerId = reboundPlayerId;
            this.ReboundTime = reboundTime;
            this.AssistPlayerId = assistPlayerId;
            this.SetId = setId;
        }

    }
}
