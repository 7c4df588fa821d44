/*
 * Represents linking an assist to a field goal by giving the goal's id and the assisting player.
 * Both values are required keys and are not range-checked here.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    [DataContract]
    public sealed class RegisterAssistCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "fieldGoalId")]
        public int FieldGoalId { get; set; }
        
        [DataMember(IsRequired = true, Name = "playerId")]
        public long PlayerId { get; set; }
        
        public RegisterAssistCommand() { }

        public RegisterAssistCommand(Guid commandId, Guid correlationId, string fixtureId, int fieldGoalId, long playerId)
            : base(commandId, correlationId, fixtureId)
        {
            this.FieldGoalId = fieldGoalId;
            this.PlayerId = playerId;
        }
    }
}
