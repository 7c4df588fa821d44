/*
 * Links a field goal, named by its integer id, to a player id. Both values are required serialized
 * members.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class AllocateFieldGoalToPlayerCommand : AltavelCommand
    {
        /// <summary>
        /// This refers to a field goal that is already recorded; it does not describe a new shot.
        /// </summary>
        [DataMember(IsRequired = true, Name = "fieldGoalId")]
        public int FieldGoalId { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        public AllocateFieldGoalToPlayerCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int fieldGoalId,
            int playerId)
            : base(commandId, correlationId, fixtureId)
        {
            // Neither id is checked here, so zero or negative ids pass through unchanged.
            FieldGoalId = fieldGoalId;
            PlayerId = playerId;
        }
    }
}
