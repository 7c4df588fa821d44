/*
 * Marks a turnover as having no steal. The property is named TurnoverActionId but travels as
 * turnoverActionNo, the same wire name that RegisterStealCommand uses.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;

[DataContract]
public sealed class AssignNoStealCommand : AltavelCommand
{
    public AssignNoStealCommand()
    {
    }

    public AssignNoStealCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        int turnoverActionId
    )
        : base(commandId, correlationId, fixtureId) {
        TurnoverActionId = turnoverActionId;
    }

    [DataMember(IsRequired = true, Name = "turnoverActionNo")]
    public int TurnoverActionId { get; set; }
}
