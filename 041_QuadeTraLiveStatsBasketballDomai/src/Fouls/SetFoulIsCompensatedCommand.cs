using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

/// <summary>
/// Sets or clears the compensated flag on an existing foul. The class has a DataContract
/// attribute.
/// </summary>
[DataContract]
public sealed class SetFoulIsCompensatedCommand : FibaCommand
{
    public SetFoulIsCompensatedCommand()
    {
    }

    public SetFoulIsCompensatedCommand(Guid commandId, Guid correlationId, string fixtureId, int foulId, bool isCompensated)
        : base(commandId, correlationId, fixtureId)
    {
        FoulId = foulId;
        IsCompensated = isCompensated;
    }

    [DataMember(IsRequired = true, Name = "foulId")]
    public int FoulId { get; set; }

    /// <summary>
    /// Required and not nullable, so every message sets the flag explicitly to true or false.
    /// </summary>
    [DataMember(IsRequired = true, Name = "isCompensated")]
    public bool IsCompensated { get; set; }
}
