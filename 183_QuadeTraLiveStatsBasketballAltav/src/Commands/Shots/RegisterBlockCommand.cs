/*
 * Credits a block to a player against a shot. The shot is named by an action number under the key
 * "shotActionNo", not by the "fieldGoalId" key used in the assist and allocation commands.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class RegisterBlockCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "shotActionNo")]
        public int ShotActionNo { get; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        public RegisterBlockCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int shotActionNo,
            int playerId)
            : base(commandId, correlationId, fixtureId)
        {
            // Both integers are stored without validation.
            ShotActionNo = shotActionNo;
            PlayerId = playerId;
        }
    }
}
