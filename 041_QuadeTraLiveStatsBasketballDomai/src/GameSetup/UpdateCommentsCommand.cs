/*
 * Command that replaces a fixture's list of free-text comments. The comments array is a required
 * contract member, so a deserialized command without it fails. The three-argument constructor
 * leaves Comments null until it is assigned.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateCommentsCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "comments")]
        public string[] Comments { get; set; }

        public UpdateCommentsCommand()
        {
        }

        public UpdateCommentsCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
