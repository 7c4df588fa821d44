/*
 * Represents the insertion of a set of free throws, optionally tied to a foul. It adds shooter,
 * attempt results, fast-break flag and optional rebound and assist details to the position and
 * insert time held by InsertGameActionCommand.
 */
#region using statements

using System.Runtime.Serialization;

#endregion using statements

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    [DataContract]
    public sealed class InsertFreeThrowsCommand : InsertGameActionCommand
    {
        /// <summary>
        /// The foulId key must be present because IsRequired is true, but its value may be null
        /// since the type is nullable.
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulId")]
        public int? FoulId { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public long PlayerId { get; set; }

        /// <summary>
        /// The array's length and contents are not checked here, so an empty or null array is
        /// stored as given.
        /// </summary>
        [DataMember(IsRequired = true, Name = "freeThrows")]
        public bool[] FreeThrows { get; set; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        // reboundInfo
        [DataMember(IsRequired = false, Name = "reboundTeamId")]
        public TeamId ReboundTeamId { get; set; }

        /// <summary>
        /// Unlike InsertFieldGoalCommand, the optional members here do not set EmitDefaultValue =
        /// false, so null or default values are still written when serialized.
        /// </summary>
        [DataMember(IsRequired = false, Name = "reboundPlayerId")]
        public long? ReboundPlayerId { get; set; }

        [DataMember(IsRequired = false, Name = "reboundTime")]
        public ClockTime ReboundTime { get; set; }

        // assistInfo
        [DataMember(IsRequired = false, Name = "assistPlayerId")]
        public long? AssistPlayerId { get; set; }

        //deadBall rebound
        [DataMember(IsRequired = false, Name = "isDeadBallRebound")]
        public bool IsDeadBallRebound { get; set; }

        /// <summary>
        /// This is used only internally and never sent by the client.
        /// </summary>
        [DataMember(IsRequired = false, Name = "awardedFreeThrows")]
        public Domain.Commands.Fouls.AwardedFreeThrows AwardedFreeThrows { get; set; }

        /// <summary>
        /// Leaves every member at its default, which suits deserialization or property-by-property
        /// setup.
        /// </summary>
        public InsertFreeThrowsCommand() { }

        /// <summary>
        /// foulId comes before insertTime here, while the base constructor takes position then
        /// insertTime. IsDeadBallRebound and AwardedFreeThrows are not set by this constructor.
        /// </summary>
        public InsertFreeThrowsCommand(Guid commandId, Guid correlationId, string fixtureId, GameActionRelativePosition position, int? foulId, InsertTime insertTime, TeamId teamId, long playerId, bool[] freeThrows, bool isFastBreak, TeamId reboundTeamId, long? reboundPlayerId, ClockTime reboundTime, long? assistPlayerId)
            : base(commandId, correlationId, fixtureId, position, insertTime)
        {
            this.FoulId = foulId;
            this.TeamId = teamId;
            this.PlayerId = playerId;
            this.FreeThrows = freeThrows;
            this.IsFastBreak = isFastBreak;
            this.ReboundTeamId = reboundTeamId;
            this.ReboundPlayerId = reboundPlayerId;
            this.ReboundTime = reboundTime;
            this.AssistPlayerId = assistPlayerId;

        }

    }
}
