/*
 * Sets the type of an existing turnover, given by its id, to an ActionSubtype value. Both members
 * are required, and the constructor stores the value as given without any range check.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;

[DataContract]
public class AssignTurnoverTypeCommand : AltavelCommand
{
    public AssignTurnoverTypeCommand() {}

    public AssignTurnoverTypeCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        int turnoverId,
        ActionSubtype turnoverType
    ) : base(commandId, correlationId, fixtureId)
    {
        TurnoverId = turnoverId;
        TurnoverType = turnoverType;
    }

    [DataMember(IsRequired = true, Name = "turnoverId")]
    public int TurnoverId { get; set; }

    [DataMember(IsRequired = true, Name = "turnoverType")]
    public ActionSubtype TurnoverType { get; set; }
}
