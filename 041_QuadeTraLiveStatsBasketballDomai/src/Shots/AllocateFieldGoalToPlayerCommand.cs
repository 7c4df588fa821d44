/*
 * Asks for a field goal, given by its id, to be credited to a player. Both ids are required
 * members of the contract, so the data contract serializer rejects a payload that lacks either
 * one.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;

[DataContract]
public sealed class AllocateFieldGoalToPlayerCommand : AltavelCommand 
{
    public AllocateFieldGoalToPlayerCommand() {}

    public AllocateFieldGoalToPlayerCommand(Guid commandId, Guid correlationId, string fixtureId, int fieldGoalId, 
        long playerId) : base(commandId, correlationId, fixtureId)
    {
        FieldGoalId = fieldGoalId;
        PlayerId = playerId;
    }

    [DataMember(IsRequired = true, Name = "fieldGoalId")]
    public int FieldGoalId { get; set; }

    [DataMember(IsRequired = true, Name = "playerId")]
    public long PlayerId { get; set; }
}
