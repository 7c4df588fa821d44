/*
 * Carries the signatures collected before the game. Callers must set the required Signatures
 * member in an object initializer when constructing the command.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed class SetPreGameSignaturesCommand : AltavelCommand {
    public SetPreGameSignaturesCommand(Guid commandId, Guid correlationId, string fixtureId)
        : base(commandId, correlationId, fixtureId) {

    }

    [DataMember(Name = "signatures")]
    public required Signature[] Signatures { get; set; } = Array.Empty<Signature>();
}
