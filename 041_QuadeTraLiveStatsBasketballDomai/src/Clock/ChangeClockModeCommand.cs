/*
 * Sets whether the game clock runs automatically, through the single IsAutomatic flag.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;

[DataContract]
public class ChangeClockModeCommand : FibaCommand
{
    public ChangeClockModeCommand(Guid commandId, Guid correlationId, string fixtureId, bool isAutomatic) :
        base(commandId, correlationId, fixtureId)
    {
        IsAutomatic = isAutomatic;
    }

    /// <summary>
    /// Not marked required, so a payload without isAutomatic deserializes with false.
    /// </summary>
    [DataMember(Name = "isAutomatic")]
    public bool IsAutomatic { get; set; }
}
