/*
 * Credits an assist on a recorded field goal, addressed by its integer id, to a player id. Both
 * values are required serialized members.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class RegisterAssistCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "fieldGoalId")]
        public int FieldGoalId { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        public RegisterAssistCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int fieldGoalId,
            int playerId)
            : base(commandId, correlationId, fixtureId)
        {
            // Neither id is validated here; zero or negative values pass through.
            FieldGoalId = fieldGoalId;
            PlayerId = playerId;
        }
    }
}
