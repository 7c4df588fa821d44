/*
 * Changes the type of a registered foul, found by its foul id, to a given ActionSubtype.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public sealed class AssignFoulTypeCommand : FibaCommand
{
    public AssignFoulTypeCommand()
    {
    }

    public AssignFoulTypeCommand(Guid commandId, Guid correlationId, string fixtureId, int foulId, ActionSubtype foulType)
        : base(commandId, correlationId, fixtureId)
    {
        FoulId = foulId;
        FoulType = foulType;
    }

    [DataMember(IsRequired = true, Name = "foulId")]
    public int FoulId { get; set; }

    /// <summary>
    /// Required on the wire, but ActionSubtype.None (0) is still a value this type accepts.
    /// </summary>
    [DataMember(IsRequired = true, Name = "foulType")]
    public ActionSubtype FoulType { get; set; }
}
