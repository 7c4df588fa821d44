/*
 * Credits a turnover, given by its id, to a player. PlayerId is nullable but required on the wire,
 * so the member must be present in a payload even when its value is null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;

[DataContract]
public class AllocateTurnoverCommand : AltavelCommand
{
    public AllocateTurnoverCommand() {}

    public AllocateTurnoverCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        int turnoverId,
        long? playerId
    ) : base(commandId, correlationId, fixtureId)
    {
        TurnoverId = turnoverId;
        PlayerId = playerId;
    }

    [DataMember(IsRequired = true, Name = "turnoverId")]
    public int TurnoverId { get; set; }

    [DataMember(IsRequired = true, Name = "playerId")]
    public long? PlayerId { get; set; }
}
