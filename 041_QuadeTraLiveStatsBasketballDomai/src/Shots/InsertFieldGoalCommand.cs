/*
 * Represents the insertion of a field goal attempt. It adds court location, team, shot type and
 * optional assist, block and rebound details to the shooter data held by InsertShotCommand.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    [DataContract]
    public sealed class InsertFieldGoalCommand : InsertShotCommand
    {
        [DataMember(IsRequired = true, Name = "location")]
        public CourtLocationInfo Location { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "shotType")]
        public ShotType ShotType { get; set; }
        
        /// <summary>
        /// EmitDefaultValue = false omits this key from serialized output while the value is null.
        /// The other optional members below behave the same way at their default values.
        /// </summary>
        [DataMember(IsRequired = false, Name = "assistPlayerId", EmitDefaultValue = false)]
        public long? AssistPlayerId { get; set; }
        
        [DataMember(IsRequired = false, Name = "blockPlayerId", EmitDefaultValue = false)]
        public long? BlockPlayerId { get; set; }

        [DataMember(IsRequired = false, Name = "reboundTime", EmitDefaultValue = false)]
        public ClockTime ReboundTime { get; set; }

        [DataMember(IsRequired = false, Name = "reboundTeamId", EmitDefaultValue = false)]
        public TeamId ReboundTeamId { get; set; }

        [DataMember(IsRequired = false, Name = "reboundPlayerId", EmitDefaultValue = false)]
        public long? ReboundPlayerId { get; set; }

        /// <summary>
        /// The constructor has no parameter for this flag. It stays false unless set through the
        /// property or by deserialization, and a false value is left out of the output.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isDeadBallRebound", EmitDefaultValue = false)]
        public bool IsDeadBallRebound { get; set; }

        public InsertFieldGoalCommand() { }

        /// <summary>
        /// playerId, succeeded and isFastBreak go to InsertShotCommand, which passes position and
        /// insertTime on to InsertGameActionCommand. The remaining arguments are assigned here
        /// without validation.
        /// </summary>
        public InsertFieldGoalCommand(Guid commandId, Guid correlationId, string fixtureId, GameActionRelativePosition position, InsertTime insertTime, CourtLocationInfo location, TeamId teamId, long? playerId, bool succeeded, ShotType shotType, bool isFastBreak, long? assistPlayerId, long? blockPlayerId, ClockTime reboundTime, TeamId reboundTeamId, long? reboundPlayerId)
            : base(commandId, correlationId, fixtureId, position, insertTime, playerId, succeeded, isFastBreak)
        {
            this.Location = location;
            this.TeamId = teamId;
            this.ShotType = shotType;
            this.AssistPlayerId = assistPlayerId;
            this.BlockPlayerId = blockPlayerId;
            this.ReboundTime = reboundTime;
            this.ReboundTeamId = reboundTeamId;
            this.ReboundPlayerId = reboundPlayerId;

        }
    }
}
