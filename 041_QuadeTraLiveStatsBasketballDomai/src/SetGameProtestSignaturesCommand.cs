/*
 * Carries the signatures for a game protest. Signatures is a required member, so creating the
 * command means setting it in an object initializer.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed class SetGameProtestSignaturesCommand : AltavelCommand {
    public SetGameProtestSignaturesCommand(Guid commandId, Guid correlationId, string fixtureId) 
        : base(commandId, correlationId, fixtureId) {

    }

    [DataMember(Name = "signatures")]
    public required Signature[] Signatures{get;set;} = Array.Empty<Signature>();
}
