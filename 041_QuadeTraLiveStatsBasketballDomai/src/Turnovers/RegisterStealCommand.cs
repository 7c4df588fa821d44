/*
 * Credits a steal to a player on the turnover identified by turnoverActionNo. PlayerId is a
 * non-nullable long here, so unlike the turnover commands this one cannot carry an absent player.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;

[DataContract]
public class RegisterStealCommand : AltavelCommand
{
    public RegisterStealCommand() {}

    public RegisterStealCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        int turnoverActionNo,
        long playerId
    ) : base(commandId, correlationId, fixtureId)
    {
        TurnoverActionNo = turnoverActionNo;
        PlayerId = playerId;
    }

    [DataMember(IsRequired = true, Name = "turnoverActionNo")]
    public int TurnoverActionNo { get; set; }

    [DataMember(IsRequired = true, Name = "playerId")]
    public long PlayerId { get; set; }
}
