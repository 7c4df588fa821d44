/*
 * Names the player a registered foul was committed on. The foul is addressed by foulActionNo
 * rather than by a foul id or game action id, and RemoveFoulOnCommand takes the same kind of
 * number.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public class RegisterFoulOnCommand : FibaCommand
{
    public RegisterFoulOnCommand()
    {
    }

    /// <summary>
    /// Both values are required and non-nullable, so each command names exactly one foul number and
    /// one player.
    /// </summary>
    public RegisterFoulOnCommand(Guid commandId, Guid correlationId, string fixtureId, int foulActionNo, long playerId) :
        base(commandId, correlationId, fixtureId)
    {
        FoulActionNo = foulActionNo;
        PlayerId = playerId;
    }

    [DataMember(IsRequired = true, Name = "foulActionNo")]
    public int FoulActionNo { get; set; }

    [DataMember(IsRequired = true, Name = "playerId")]
    public long PlayerId { get; set; }
}
