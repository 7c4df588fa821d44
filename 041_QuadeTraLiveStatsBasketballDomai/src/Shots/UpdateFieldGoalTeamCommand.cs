using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    /// <summary>
    /// Used to change which team attempted a field goal when a coach challenges the recorded team shooting the ball.
    /// In this scenario, the ball has a possession arrow next to it and the attempt was officially made by the other team.
    /// This is fairly rare, but it does happen.
    /// </summary>
    [DataContract]
    public sealed class UpdateFieldGoalTeamCommand : FibaCommand
    {
        /// <summary>
        /// This is the id of the field goal to re-attribute. The location and result are sent again
        /// together with the new team.
        /// </summary>
        [DataMember(IsRequired = true, Name = "fieldGoalId")]
        public int FieldGoalId { get; set; }

        [DataMember(IsRequired = true, Name = "location")]
        public CourtLocationInfo Location { get; set; }

        [DataMember(IsRequired = true, Name = "succeeded")]
        public bool Succeeded { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; set; }

        public UpdateFieldGoalTeamCommand() { }

        /// <summary>
        /// The location is not checked for null here, unlike in RegisterFieldGoalCommand.
        /// </summary>
        public UpdateFieldGoalTeamCommand(Guid commandId, Guid correlationId, string fixtureId, int fieldGoalId, CourtLocationInfo location, TeamId teamId, bool succeeded) 
            : base(commandId, correlationId, fixtureId)
        {
            this.FieldGoalId = fieldGoalId;
            this.Location = location; 
            this.Succeeded = succeeded; 
            this.TeamId = teamId; 
        }
    }
}
