/*
 * Removes the fouled player from the foul numbered foulActionNo, acting as the counterpart of
 * RegisterFoulOnCommand. Apart from the common ids, that number is all it needs.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public class RemoveFoulOnCommand : FibaCommand
{
    public RemoveFoulOnCommand()
    {
    }

    public RemoveFoulOnCommand(Guid commandId, Guid correlationId, string fixtureId, int foulActionNo) : base(commandId, correlationId, fixtureId)
    {
        FoulActionNo = foulActionNo;
    }

    [DataMember(IsRequired = true, Name = "foulActionNo")]
    public int FoulActionNo { get; set; }
}
