/*
 * Closes the free-throw sequence tied to one foul. The foul id passes through
 * Guard.ArgumentGreaterThan against 0 before it is stored. The other ids go to the AltavelCommand
 * base.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class FinishFreeThrowSequenceCommand : AltavelCommand
    {
        public FinishFreeThrowSequenceCommand(
            Guid commandId, 
            Guid correlationId,
            string fixtureId, 
            int foulId)
            : base(commandId, 
                correlationId, 
                fixtureId)
        {
            // The guard runs before FoulId is assigned, so a value it rejects never reaches the
            // property.
            Guard.ArgumentGreaterThan(foulId, 0, nameof(foulId));

            FoulId = foulId;
        }

        [DataMember(IsRequired = true, Name = "foulId")]
        public int FoulId { get; set; }
    }
}
